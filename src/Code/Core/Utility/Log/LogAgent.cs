/*
 * Wraps one native log agent handle from LogManagerInterface and counts live wrappers in a static
 * field. The first wrapper destroys the native log manager before creating its agent. The
 * finalizer stops its agent and destroys the manager once the count reaches zero. The constructor
 * calls SetCatagory, which runs Init and then sets the category and output path, before print is
 * used.
 */
using System;

/// <summary>
/// C#日志模块，负责c#相关逻辑日志输出，C++和c#日志处理方式不同
/// </summary>
public class LogAgent
{
    public IntPtr m_log_agent = IntPtr.Zero;
    private static int m_cnt = 0;
    public LogAgent(string log_path, string catagory)
    {
        if (m_cnt == 0)
        {
            LogManagerInterface.LogManager_Destroy();
        }
        m_log_agent = NewLogAgent();
        // Synchronous output; the old log file is not kept aside.
        this.SetCatagory(m_log_agent, catagory, log_path, true, false); //只本地日志模式时，强行使同步
        m_cnt++;
    }
    /// <summary>
    /// Runs on the garbage collector's finalizer thread at a time the collector chooses.
    /// </summary>
    ~LogAgent()
    {
        LogManagerInterface.LogManager_Stop(m_log_agent);
        m_log_agent = IntPtr.Zero;
        m_cnt--;
        if (m_cnt <= 0)
        {
           LogManagerInterface.LogManager_Destroy();
        }
    }

    /// <summary>
    /// [接口] : 创建日志代理
    /// </summary>
    /// <returns></returns>
    public IntPtr NewLogAgent()
    {
        return LogManagerInterface.LogManager_NewLogAgent();
    }

    /// <summary>
    /// [接口] : 设置日志类型
    /// </summary>
    /// <param name="logAgent">日志代理</param>
    /// <param name="catagory">日志类型</param>
    /// <param name="old_file_save">是否将旧文件备份, 新开日志文件</param>
    public void SetCatagory(IntPtr logAgent, string catagory, string output,bool syn = false, bool old_file_save = false)
    {
        LogManagerInterface.LogManager_Init(logAgent);
        LogManagerInterface.LogManager_SetCatagory( logAgent, catagory, output,syn, old_file_save );
    }

    public void print(int log_level, string str)
    {
        LogManagerInterface.LogManager_print(m_log_agent, log_level, str);
    }

    public void print(int log_level, int log_catagory, string str)
    {
        LogManagerInterface.LogManager_print( m_log_agent, log_level, log_catagory, str );
    }
}
