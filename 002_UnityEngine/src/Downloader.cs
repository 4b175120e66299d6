/*
 * Downloads a URL into a file path and reports progress and a final success or failure through
 * callbacks; it can also ask a server for a URL's declared size. SingleDownload hands the work to
 * Loom.RunAsync, and Download streams the response into the file in reads of up to 1024 bytes. On
 * success, Download reads the finished file back into DownloadUnit.bytes before calling the
 * completion callback. Any exception in an attempt makes Download call itself again with the same
 * DownloadUnit, whose downloadCount carries the attempt number between calls, until MaxTryTime is
 * reached.
 */
using System;
using System.IO;
using System.Net;

/// <summary>
/// 文件下载器
/// </summary>
public class Downloader
{
    /// <summary>
    /// 每次读取数据的大小 1024
    /// </summary>
    private const int oneReadLen = 1024;
    /// <summary>
    /// 读写超时时间     4000
    /// </summary>
    private const int ReadWriteTimeOut = 4000;
    /// <summary>
    /// 请求超时最大时间   10000
    /// </summary>
    private const int TimeOutWait = 10000;
    /// <summary>
    /// 最大重试次数  3
    /// </summary>
    private const int MaxTryTime = 3;

    /// <summary>
    /// 下载单元定义
    /// url:下载地址
    /// writePath:下载路径
    /// downloadCount:当前重试次数
    /// bytes:成功下载文件内容
    /// downError:下载失败原因
    /// </summary>
    public class DownloadUnit
    {
        public string url;
        public string writePath;
        /// <summary>
        /// Counts attempts for this unit across retries; a unit passed in with a nonzero count gets
        /// fewer retries.
        /// </summary>
        public int downloadCount = 0;
        /// <summary>
        /// Filled only on success, by reading back the file written to writePath.
        /// </summary>
        public byte[] bytes;
        /// <summary>
        /// Holds the message of the latest failed attempt; a later successful retry does not clear
        /// it.
        /// </summary>
        public string downError;
        /// <summary>
        /// Set only when all attempts fail.
        /// </summary>
        public WebHeaderCollection headers;

        public DownloadUnit(string url, string savePath)
        {
            this.url = url;
            writePath = savePath;
        }
    }

    /// <summary>
    /// 启动单个新的下载线程
    /// </summary>
    /// <param name="downUnit">下载单元</param>
    /// <param name="downloadComplete">下载完成回调</param>
    /// <param name="progCallback">下载进度回调</param>
    public static void SingleDownload(DownloadUnit downUnit, Action<bool, DownloadUnit> downloadComplete, Action<long, long> progCallback)
    {
		// Returns at once; the outcome arrives only through downloadComplete, and progCallback is
		// passed through unchanged.
		Loom.RunAsync(
			()=>{
            	Download(downUnit, downloadComplete, progCallback);
			});
    }

    /// <summary>
    /// 下载核心
    /// </summary>
    /// <param name="downUnit">下载数据结构</param>
    /// <param name="downloadComplete">下载完成回调</param>
    /// <param name="progressCallback">下载进度回调 (已下载大小, 总大小)</param>
    private static void Download(DownloadUnit downUnit, Action<bool, DownloadUnit> downloadComplete, Action<long, long> progressCallback)
    {
        HttpWebRequest httpReq = null;
        WebResponse response = null;
        WebHeaderCollection headers = null;
        Stream responseStream = null;
        FileStream fs = null;
        string tempFileSavePath = downUnit.writePath;
        bool isException = false;
        try
        {
            // Counted before anything can throw, so every attempt, even one failing on file or
            // network setup, uses up one try.
            downUnit.downloadCount++;
            //当前下载大小
            long currentDownSize= 0;

            //删除旧文件
            AppTools.DeleteFile(tempFileSavePath);
            string dirName = Path.GetDirectoryName(tempFileSavePath);
            if (!Directory.Exists(dirName))
            {
                Directory.CreateDirectory(dirName);
            }
            // FileMode.Create truncates any file still present, so an earlier attempt's partial
            // data never carries over.
            fs= new FileStream(tempFileSavePath, FileMode.Create);

            httpReq = WebRequest.Create(downUnit.url) as HttpWebRequest;
            // Both values are milliseconds: Timeout bounds GetResponse, ReadWriteTimeout bounds
            // each stream read.
            httpReq.ReadWriteTimeout = ReadWriteTimeOut;
            httpReq.Timeout = TimeOutWait;
            response = httpReq.GetResponse();
            headers = response.Headers;
            responseStream = response.GetResponseStream();
            //总共大小			 
            long totalSize = response.ContentLength;
            // A declared length of 0 is an empty body: the file is closed empty and success is
            // reported with progress (0, 0) without reading the stream.
            if ( currentDownSize== totalSize)
            {
                if (fs != null)
                {
                    fs.Flush();
                    fs.Close();
                    fs = null;
                }
                //如果是写入到临时文件，下载完成则重命名
                if (downUnit.writePath != tempFileSavePath) 
                {
                    if (File.Exists(downUnit.writePath))
                    {
                        File.Delete(downUnit.writePath);
                    }
                    File.Move(tempFileSavePath, downUnit.writePath);
                }
        
                if (progressCallback != null)
                    progressCallback(currentDownSize,totalSize);
                
                if (downloadComplete != null)
                {
                    downUnit.bytes = AppTools.FileToBytes(downUnit.writePath);
                    downloadComplete(true, downUnit);
                }
            }
            else
            {
                byte[] bytes = new byte[oneReadLen];
                // A read may return fewer than oneReadLen bytes; only a return of 0 ends the
                // stream.
                int downsize = responseStream.Read(bytes, 0, oneReadLen);
                while (downsize > 0)
                {
                    fs.Write(bytes, 0, downsize);
                    currentDownSize += downsize;
                    if (progressCallback != null)
                        progressCallback(currentDownSize, totalSize);
                    // The loop stops as soon as the declared length is reached, without waiting
                    // for the stream to end; a 2500-byte reply read in full chunks completes after
                    // 1024, 1024 and 452 bytes.
                    if ( currentDownSize== totalSize) 
                    {
                        if (fs != null)
                        {
                            fs.Flush();
                            fs.Close();
                            fs = null;
                        }
                        //如果是写入到临时文件，下载完成则重命名
                        if (downUnit.writePath != tempFileSavePath) 
                        {
                            if (File.Exists(downUnit.writePath))
                            {
                                File.Delete(downUnit.writePath);
                            }
                            File.Move(tempFileSavePath, downUnit.writePath);
                        }
        
                        if (downloadComplete != null)
                        {
                            downUnit.bytes = AppTools.FileToBytes(downUnit.writePath);
                            downloadComplete(true, downUnit);
                        }
                        break;
                    }
                    downsize = responseStream.Read(bytes, 0, oneReadLen);
                }
                // The reply ended before its declared length, or declared none: the try fails.
                if (currentDownSize != totalSize)
                {
                    throw new IOException(string.Format("download ended at {0} of {1} bytes", currentDownSize, totalSize));
                }
            }
        }
        catch (Exception e)
        {
            // This flag is what the finally block uses to choose between retrying and reporting
            // failure.
            isException = true;
            downUnit.downError = e.Message;
            GLogger.Error("下载出错：{0}\n{1}", e.Message, e.StackTrace);
        }
        finally
        {
            // Runs after success too; on that path fs is already null, so only the network objects
            // are closed here.
            try
            {
                if (fs != null)
                {
                    fs.Flush();
                    fs.Close();
                    fs = null;
                }

                if (responseStream != null)
                    responseStream.Close();
                if (response != null)
                    response.Close();
                if (httpReq != null)
                    httpReq.Abort();
            }
            catch (Exception e)
            {
                // A failure while closing is only logged and does not count as a failed attempt.
                GLogger.Error("关闭文件流出错:{0}", e.Message); 
            }
            if (isException)
            {
                // With downloadCount starting at 0, attempts 1 and 2 retry and attempt 3 reports
                // failure, giving three tries in all. The retry runs inside this finally block,
                // after the current attempt's streams are closed.
                if (downUnit.downloadCount < MaxTryTime)
                {
                    //尝试重新下载
                    Download(downUnit, downloadComplete, progressCallback);
                }
                else
                {
                    // Removes any partial file so a failed download leaves nothing at writePath.
                    AppTools.DeleteFile(tempFileSavePath);
                    if (downloadComplete != null)
                    {
                        // The headers belong to the last attempt only, read before its response was
                        // closed; there are none when that attempt failed before GetResponse returned.
                        if (response != null)
                            downUnit.headers = headers;
                        // Called only once, after the last attempt; earlier failures are not
                        // reported to the caller.
                        downloadComplete(false, downUnit);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 获取目标文件的大小
    /// </summary>
    /// <param name="url">目标地址</param>
    /// <returns>获取到的文件大小</returns>
    public static long GetWebFileSize(string url)
    {
        // Sends an ordinary request, reads only its headers and closes it, so the size costs a
        // full request but no body transfer.
        HttpWebRequest httpReq = null;
        WebResponse response = null;
        long result = 0;
        try
        {
            httpReq = WebRequest.Create(url) as HttpWebRequest;
            httpReq.Timeout = TimeOutWait;
            httpReq.ReadWriteTimeout = ReadWriteTimeOut;
            response = httpReq.GetResponse();
            // ContentLength is -1 when the server declares no length, and that value is returned
            // as is.
            result = response.ContentLength;
        }
        catch (WebException we)
        {
            // Network errors reach the caller; other exceptions also propagate, because only the
            // finally block follows.
            throw we;
        }
        finally
        {
            if (response != null)
                response.Close();
            if (httpReq != null)
                httpReq.Abort();
        }
        return result;
    }
}
