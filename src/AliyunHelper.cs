/*
 * Uploads and downloads files against an OSS bucket through a lazily created shared instance,
 * whose client Init must set up before either transfer runs. Each transfer starts the client's
 * Begin/End asynchronous call, then blocks the calling thread on a per-call AutoResetEvent until
 * the completion callback signals it. The result passes through a one-element string array shared
 * by that callback and TryCallback, which polls it on a timer: empty means pending, null means
 * failed, and any other value goes to the caller's EtagCallback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Aliyun.OSS;

/// <summary>
/// 阿里云OSS存储助手
/// </summary>
public class AliyunHelper
{
    /// <summary>
    /// 声明OSS客户端实例
    /// </summary>
    private OssClient client;
    /// <summary>
    /// 声明同步等待事件
    /// </summary>
    AutoResetEvent _event;
    /// <summary>
    /// Created on the first read of Instance and reused on every read after that.
    /// </summary>
    private static AliyunHelper instance;
    /// <summary>
    /// Local paths of downloads now running; AsyncGetObject returns at once for a listed path, and
    /// the completion callback removes the path.
    /// </summary>
    private List<string> downNow = new List<string>();
    public AliyunHelper() { }

    public static AliyunHelper Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AliyunHelper();
            }
            return instance;
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        Debug.Log("初始化阿里云存储");
        //1.使用云平台提供的访问地址，实例化OSS客户端
        client = new OssClient("http://" + GameConfig.AliYun_endpoint, GameConfig.AliYun_Key, GameConfig.AliYun_Psw);
        //2.初始化同步线程的等待机制
        _event = new AutoResetEvent(false);
    }
    /// <summary>
    /// 异步上传文件
    /// </summary>
    /// <param name="filePath">本地文件名</param>
    /// <param name="etagCallback">返回etag回调方法</param>
    public void AsyncPutObject(string filePath, EtagCallback etagCallback)
    {
        //-1.声明变量存储etag
        string[] eTag = new string[] { string.Empty };
        // Set in the upload callback's finally block, so the wait below ends after both success
        // and failure.
        AutoResetEvent putDone = new AutoResetEvent(false);

        //-2.试探性的获取etag
        if (etagCallback != null)
        {
            // Polling starts before the upload, so the callback fires only after the completion
            // handler replaces the empty placeholder.
            TryCallback(eTag, etagCallback);
        }  

        try
        {
            //1.根据文件名称，创建文件流
            using (FileStream fs = File.Open(filePath, FileMode.Open))
            {
                Debug.Log("AsyncPutObject2   "+fs);
                //2.创建呈现元数据实例
                ObjectMetadata metadata = new ObjectMetadata();
                //2.1.设定缓存控制
                metadata.CacheControl = "No-Cache";
                //2.2.设定类型
                metadata.ContentType = "png";
                //3.开始上传
                client.BeginPutObject(GameConfig.AliYun_Bucket, Path.GetFileName(filePath), fs, metadata, ar =>
                {
                    try
                    {
                        //3.1.获取返回值
                        PutObjectResult res = client.EndPutObject(ar);
                        //3.4.访问ETag值
                        eTag[0] = res.ETag;
                    }
                    catch (Exception ex)
                    {
                        //3.6.如果出错就会走这个错误处理方法
                        eTag[0] = null;
                        Debug.LogException(ex);
                    }
                    finally
                    {
                        //解开阻塞
                        putDone.Set();
                    }
                }, null);
                // Blocking here keeps the using block open, so the FileStream is not disposed
                // while the client may still read it.
                putDone.WaitOne();
            }
        }
        catch (Exception ex)
        {
            //3.6.如果出错就会走这个错误处理方法
            Debug.LogException(ex);
            // Null tells the pending TryCallback poll to stop without calling the callback.
            eTag[0] = null;
               
        }
    }

    /// <summary>
    /// 异步下载
    /// </summary>
    /// <param name="fileToDownload">本地文件名</param>
    /// <param name="etagCallback">返回etag回调方法</param>
    public void AsyncGetObject(string fileToDownload, EtagCallback etagCallback)
    {
        // A second request for a path that is already downloading is dropped, and no callback is
        // scheduled for it.
        if (downNow.Contains(fileToDownload))
        {
            return;
        }
        //-1.声明数组，存储eTag
        string[] eTag = new string[] { string.Empty };
        AutoResetEvent getDone = new AutoResetEvent(false);
        //-2.试探性获得etag
        if (etagCallback != null)
        {
            TryCallback(eTag, etagCallback);
        }  
        try
        {
            // Creates the parent folder first, since File.Open with FileMode.Create throws when
            // the folder is missing.
            string dirName = Path.GetDirectoryName(fileToDownload);
            if (!Directory.Exists(dirName))
            {
                Directory.CreateDirectory(dirName);
            }
            //1.开始下载
            client.BeginGetObject(GameConfig.AliYun_Bucket, Path.GetFileName(fileToDownload), ar =>
            {
                // On success the slot becomes the file name, "#" and the server ETag, for example
                // "icon.png#ABC", and that string is what the callback receives.
                try
                {
                    //2.结束异步方法：获取阿里云对象
                    OssObject ossObject = client.EndGetObject(ar);
                    
                    //4.执行磁盘写入
                    using (Stream stream = ossObject.Content)
                    {
                        //5.创建文件流
                        using (FileStream fs = File.Open(fileToDownload, FileMode.Create))
                        {
                            //6.写文件
                            int bufferSize = 4096;
                            // Copies the response in chunks of at most 4096 bytes into a file that
                            // FileMode.Create truncates or creates.
                            byte[] buffer = new byte[bufferSize];
                            while (true)
                            {
                                //6.1.从网络流中读取数据，存入字节数组/缓冲区
                                bufferSize = stream.Read(buffer, 0, bufferSize);
                                //6.2.把字节数组/缓冲区中的数据写入文件流
                                fs.Write(buffer, 0, bufferSize);

                                // Read returns 0 at end of stream, and the zero-length write just
                                // before this check writes nothing.
                                if (bufferSize == 0)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    //3.访问OSS对象的元数据：ETag
                    eTag[0] = Path.GetFileName(fileToDownload) + "#" + ossObject.Metadata.ETag;
                }
                catch (Exception ex)
                {
                    //3.6.如果出错就会走这个错误处理方法
                    Debug.LogException(ex);
                    eTag[0] = null;
                }
                finally
                {
                    //移除下载
                    downNow.Remove(fileToDownload);
                    //解开阻塞
                    getDone.Set();
                }
            }, null);
            // Registers the path so that overlapping calls for it return early until the finally
            // block removes it.
            downNow.Add(fileToDownload);
            //阻塞，等待下载完成
            getDone.WaitOne();
        }
        catch (Exception ex)
        {
            //3.6.如果出错就会走这个错误处理方法
            Debug.LogException(ex);
            eTag[0] = null;
        }
    }

    /// <summary>
    /// 代理方法：处理先有鸡？还是先有蛋？Async方法
    /// </summary>
    private void TryCallback(string[] eTag, EtagCallback etagCallback)
    {
        // Checks the shared slot after a 1f delay through vp_Timer.In, and schedules itself again
        // while the slot still holds string.Empty.
        vp_Timer.In(1f, delegate()
        {
            //3.1.如果出错（ETag为null），则跳出更新
            if (eTag[0] == null)
            {
                // Null marks a failed transfer, so polling ends here and the callback is never
                // called.
                return;
            }
            //3.2.如果ETag已经赋值，则判断是否为空
            if (eTag[0] != string.Empty)
            {
                //4.更新内存中，版本列表中的ETag
                etagCallback(eTag[0]);
            }
            else
            {
                //5.如果返回，还没有获得ETag，重新回调
                TryCallback(eTag, etagCallback);
            }
        }, null);
    }

    /// <summary>
    /// ETag回调
    /// </summary>
    /// <param name="eTag">ETag</param>
    public delegate void EtagCallback(string eTag);
}
