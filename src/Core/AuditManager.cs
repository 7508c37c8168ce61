// The program's own store-review ("audit") state: what the update server says about a package under review, and the
// pack time and size of the shipped data.
public enum AuditState
{
    NoAudit = 0,
    Hide = 1,
    A2AddLogo = 5,
    A2F2B = 6,
}

public class AuditManager : Singleton<AuditManager>
{
    private AuditState m_audit_state = AuditState.NoAudit;
    private int m_pack_time = 0;
    private int m_resource_size = 0;

    public AuditState AuditState
    {
        get { return m_audit_state; }
    }

    public void SetAuditState(AuditState state)
    {
        m_audit_state = state;
        QLog.Log("AuditManager: audit state {0}", state);
    }

    public void SetPackTime(int packTime)
    {
        m_pack_time = packTime;
    }

    public void SetResourceSize(int size)
    {
        m_resource_size = size;
    }

    // Only an iOS package can be under Apple's review, and only once the server said so.
    public bool PreCheckAppleAuduit()
    {
        return ClientInfo.GetOsType() == "ios" && m_audit_state != AuditState.NoAudit;
    }
}
