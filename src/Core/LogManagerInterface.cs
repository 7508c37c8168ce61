// The program's own log manager behind LogAgent, written in C# here: each agent (a handle) appends its lines to the
// file set for its category.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Keeps a table of agents keyed by a numeric handle passed around as an IntPtr. Every entry point
/// takes the lock on that table and looks the agent up by handle; an unknown handle makes the call
/// do nothing. An agent writes nothing until SetCatagory opens its file. After that, print adds one
/// timestamped line per call, Stop closes and forgets one agent, and Destroy closes and forgets
/// them all.
/// </summary>
public static class LogManagerInterface
{
    private class Agent
    {
        public string catagory = string.Empty;
        public StreamWriter writer;
    }

    /// <summary>
    /// Handle-to-agent map, and also the lock for every method, so lines written from several
    /// threads never mix inside one line.
    /// </summary>
    private static readonly Dictionary<long, Agent> s_agents = new Dictionary<long, Agent>();
    /// <summary>
    /// Starts at 1 and only counts up, so NewLogAgent never hands out zero or a handle already
    /// issued.
    /// </summary>
    private static long s_next_handle = 1;

    // At exit the runtime finalizes the open files before the agents whose finalizers stop them: close them all first.
    static LogManagerInterface()
    {
        AppDomain.CurrentDomain.ProcessExit += delegate { LogManager_Destroy(); };
    }

    public static IntPtr LogManager_NewLogAgent()
    {
        lock (s_agents)
        {
            long handle = s_next_handle++;
            s_agents[handle] = new Agent();
            return new IntPtr(handle);
        }
    }

    public static void LogManager_Init(IntPtr logAgent)
    {
        lock (s_agents)
        {
            // Adopts a handle that did not come from NewLogAgent; an agent already registered
            // keeps its open file.
            if (!s_agents.ContainsKey(logAgent.ToInt64()))
            {
                s_agents[logAgent.ToInt64()] = new Agent();
            }
        }
    }

    // output: the log file; old_file_save keeps the previous file as <output>.old; syn: flush every line.
    public static void LogManager_SetCatagory(IntPtr logAgent, string catagory, string output, bool syn, bool old_file_save)
    {
        lock (s_agents)
        {
            Agent agent;
            if (!s_agents.TryGetValue(logAgent.ToInt64(), out agent))
            {
                return;
            }
            agent.catagory = catagory;
            if (agent.writer != null)
            {
                // Closes the previous file first, so setting the category again leaves no file
                // open behind it.
                agent.writer.Dispose();
            }
            string dir = Path.GetDirectoryName(output);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            if (old_file_save && File.Exists(output))
            {
                File.Copy(output, output + ".old", true);
            }
            // With old_file_save the copy is already made, so the file is truncated; without it,
            // new lines are appended to the existing file.
            agent.writer = new StreamWriter(output, !old_file_save, Encoding.UTF8);
            agent.writer.AutoFlush = syn;
        }
    }

    public static void LogManager_print(IntPtr logAgent, int log_level, string str)
    {
        LogManager_print(logAgent, log_level, 0, str);
    }

    public static void LogManager_print(IntPtr logAgent, int log_level, int log_catagory, string str)
    {
        lock (s_agents)
        {
            Agent agent;
            if (s_agents.TryGetValue(logAgent.ToInt64(), out agent) && agent.writer != null)
            {
                // Writes the time of day to milliseconds, the category name, then level/category
                // numbers and the text; the shorter overload passes 0 as the category number.
                agent.writer.WriteLine("{0:HH:mm:ss.fff} [{1}] {2}/{3} {4}", DateTime.Now, agent.catagory, log_level, log_catagory, str);
            }
        }
    }

    public static void LogManager_Stop(IntPtr logAgent)
    {
        lock (s_agents)
        {
            Agent agent;
            if (s_agents.TryGetValue(logAgent.ToInt64(), out agent))
            {
                if (agent.writer != null)
                {
                    agent.writer.Dispose();
                }
                s_agents.Remove(logAgent.ToInt64());
            }
        }
    }

    public static void LogManager_Destroy()
    {
        lock (s_agents)
        {
            foreach (Agent agent in s_agents.Values)
            {
                if (agent.writer != null)
                {
                    agent.writer.Dispose();
                }
            }
            s_agents.Clear();
        }
    }
}
