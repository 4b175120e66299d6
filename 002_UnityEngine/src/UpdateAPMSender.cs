using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

/// <summary>Sends performance reports to the APM server.</summary>
public static class UpdateAPMSender
{
    static readonly HttpClient s_Client = new HttpClient();

    /// <summary>Posts the report off the main thread to ApplicationConfig.apmUrl; without one it only logs it.</summary>
    public static void Send(int id, string msg)
    {
        string url = ApplicationConfig.apmUrl;
        if (string.IsNullOrEmpty(url))
        {
            GLogger.Info("APM {0}: {1}", id, msg);
            return;
        }
        var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "id", id.ToString() }, { "msg", msg } });
        Task.Run(async () =>
        {
            try
            {
                (await s_Client.PostAsync(url, form)).Dispose();
            }
            catch (Exception e)
            {
                GLogger.Exception(e);
            }
        });
    }
}
