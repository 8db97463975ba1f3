// Stand-in for Aliyun's OSS storage client (Aliyun.OSS: OssClient, ObjectMetadata, PutObjectResult, OssObject):
// there is no storage service and no signed-in account, so each call is recorded in SdkCalls.log and its
// End... call throws, as a refused request does.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Aliyun.OSS
{
    public class ObjectMetadata
    {
        public string CacheControl, ContentType, ETag;
    }

    public class PutObjectResult
    {
        public string ETag;
    }

    public class OssObject
    {
        public Stream Content;
        public ObjectMetadata Metadata;
    }

    public class OssClient
    {
        readonly string endpoint;

        public OssClient(string endpoint, string accessKeyId, string accessKeySecret) { this.endpoint = endpoint; }

        public IAsyncResult BeginPutObject(string bucketName, string key, Stream content, ObjectMetadata metadata, AsyncCallback callback, object state)
        {
            SdkCalls.Add("Oss.PutObject " + bucketName + "/" + key);
            return Done(callback, state);
        }

        public PutObjectResult EndPutObject(IAsyncResult asyncResult) => throw Refused();

        public IAsyncResult BeginGetObject(string bucketName, string key, AsyncCallback callback, object state)
        {
            SdkCalls.Add("Oss.GetObject " + bucketName + "/" + key);
            return Done(callback, state);
        }

        public OssObject EndGetObject(IAsyncResult asyncResult) => throw Refused();

        static IAsyncResult Done(AsyncCallback callback, object state)
        {
            IAsyncResult ar = Task.FromResult(state);
            callback?.Invoke(ar);
            return ar;
        }

        Exception Refused() => new InvalidOperationException("OSS at " + endpoint + ": access denied (not signed in)");
    }
}
