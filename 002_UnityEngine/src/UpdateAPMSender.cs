/// <summary>Sends performance reports.</summary>
public static class UpdateAPMSender
{
    public static void Send(int id, string msg)
    {
    }
}
