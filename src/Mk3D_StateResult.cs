namespace Monkey3D
{
/// <summary>
/// The result step of the round: showing the result, then waiting for the next betting message.
/// </summary>
public class Mk3D_StateResult
{
    public enum State
    {
        SHOW_RESULT,
        WAIT_RECV_BETTING,
    }

    public State m_sStu;
}
}
