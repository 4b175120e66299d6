/*
 * Tests Downloader.SingleDownload and GetWebFileSize against a minimal HTTP/1.1 server on a
 * loopback port, run from a background task. xUnit makes a new instance for each test, so every
 * test gets its own server, temp folder and request count. Dispose stops the server and deletes
 * the folder. Download blocks until the completion callback fires, then returns the outcome, the
 * unit and every progress report for the checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class DownloaderTests : IDisposable
{
    readonly TcpListener m_Server = new TcpListener(IPAddress.Loopback, 0);
    readonly string m_Dir = Path.Combine(Path.GetTempPath(), "download-" + Guid.NewGuid().ToString("N"));
    readonly byte[] m_Body = new byte[2500];
    int m_Requests;

    // Serves /file (2500 bytes), /short (2500 declared, 1000 sent), /nolength (2500, no length declared), /fail
    // (500) and anything else with an empty body, one connection at a time.
    public DownloaderTests()
    {
        // Seed 1 gives the same body on every run; the server and the assertions share this array.
        new System.Random(1).NextBytes(m_Body);
        m_Server.Start();
        Task.Run(async () =>
        {
            // Stopping the listener makes the pending accept throw, and the empty catch ends the
            // loop quietly.
            try
            {
                while (true)
                {
                    using TcpClient client = await m_Server.AcceptTcpClientAsync();
                    // Interlocked, because this runs on a pool thread while the test thread reads
                    // the count.
                    Interlocked.Increment(ref m_Requests);
                    NetworkStream stream = client.GetStream();
                    var reader = new StreamReader(stream);
                    // Takes the path, the second token of the request line, then skips headers up
                    // to the blank line.
                    string path = reader.ReadLine().Split(' ')[1];
                    while (!string.IsNullOrEmpty(reader.ReadLine()))
                    {
                    }
                    byte[] body = path == "/file" || path == "/short" || path == "/nolength" ? m_Body : new byte[0];
                    string status = path == "/fail" ? "500 Error" : "200 OK";
                    // Every reply closes the connection, so without a Content-Length the socket
                    // closing is the only end marker.
                    string length = path == "/nolength" ? "" : "Content-Length: " + body.Length + "\r\n";
                    stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\n" + length + "Connection: close\r\n\r\n"));
                    // /short still declares 2500 bytes but writes only the first 1000.
                    stream.Write(body, 0, path == "/short" ? 1000 : body.Length);
                }
            }
            catch (Exception)
            {
            }
        });
    }

    public void Dispose()
    {
        m_Server.Stop();
        if (Directory.Exists(m_Dir))
        {
            Directory.Delete(m_Dir, true);
        }
    }

    string Url(string path)
    {
        return "http://127.0.0.1:" + ((IPEndPoint)m_Server.LocalEndpoint).Port + path;
    }

    // Downloads url into m_Dir/sub/f.bin: whether it succeeded, the unit, and the (current, total) reported.
    (bool ok, Downloader.DownloadUnit unit, List<(long, long)> progress) Download(string url)
    {
        var done = new ManualResetEventSlim();
        var progress = new List<(long, long)>();
        bool ok = false;
        // m_Dir is new for each instance, so neither it nor its sub folder exists before the first
        // download.
        var unit = new Downloader.DownloadUnit(url, Path.Combine(m_Dir, "sub", "f.bin"));
        Downloader.SingleDownload(unit, (success, u) =>
        {
            ok = success;
            done.Set();
        }, (current, total) => progress.Add((current, total)));
        // The callback sets ok before Set, so ok is final once Wait returns true. 20 s covers all
        // three tries of a failing download.
        Assert.True(done.Wait(20000));
        return (ok, unit, progress);
    }

    [Fact]
    public void DownloadsAFileWithProgress()
    {
        Engine.Clear();
        var (ok, unit, progress) = Download(Url("/file"));

        Assert.True(ok);
        Assert.Equal(m_Body, unit.bytes);
        Assert.Equal(m_Body, File.ReadAllBytes(unit.writePath));
        // The final report is (2500, 2500), and each earlier report has a smaller current count.
        Assert.Equal((2500L, 2500L), progress[progress.Count - 1]);
        for (int i = 1; i < progress.Count; i++)
        {
            Assert.True(progress[i].Item1 > progress[i - 1].Item1);
        }
    }

    [Fact]
    public void EmptyBodySucceedsAndSizeIsAsked()
    {
        Engine.Clear();
        var (ok, unit, progress) = Download(Url("/empty"));

        Assert.True(ok);
        Assert.Empty(unit.bytes);
        Assert.Equal(new[] { (0L, 0L) }, progress);
        // The size comes from the Content-Length the server declares for /file.
        Assert.Equal(2500, Downloader.GetWebFileSize(Url("/file")));
    }

    [Fact]
    public void ThreeFailedTriesEndInFailure()
    {
        Engine.Clear();
        var (ok, unit, progress) = Download(Url("/fail"));

        Assert.False(ok);
        Assert.Equal(3, unit.downloadCount);
        // The unit's try count and the server's request count agree on three.
        Assert.Equal(3, m_Requests);
        Assert.Contains("500", unit.downError);
        Assert.False(File.Exists(unit.writePath));
        Assert.Empty(progress);
    }

    [Fact]
    public void BodyCutShortFailsWithTheReplysHeaders()
    {
        Engine.Clear();
        var (ok, unit, progress) = Download(Url("/short"));

        Assert.False(ok);
        Assert.Equal(3, unit.downloadCount);
        // headers keep the reply's Content-Length even though the body fell short of it.
        Assert.Equal("2500", unit.headers["Content-Length"]);
        Assert.False(File.Exists(unit.writePath));

        // A reply that declares no length cannot be told complete, so it fails too.
        (ok, unit, progress) = Download(Url("/nolength"));
        Assert.False(ok);
        Assert.Equal(3, unit.downloadCount);
    }
}
