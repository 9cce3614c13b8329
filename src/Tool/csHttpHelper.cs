/*
 * Static HTTP helpers built on WebClient and HttpWebRequest. Responses are read as UTF-8 JSON and
 * turned into entities with Newtonsoft. A reply with "success": false, or any exception, is
 * reported as an entAttestationResponse instead of being thrown. Upload completions, image
 * downloads and remote HEAD checks get the same treatment, returning null or false on failure.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SelroRex.Entity;

namespace SelroRex.Tool
{
    /// <summary>
    /// HTTP 请求帮助类：GET 地址，把 JSON 结果转换成实体
    /// </summary>
    public static class csHttpHelper
    {
        /// <summary>
        /// 获取实体对象，失败时返回 null
        /// </summary>
        public static T GetEntityObject<T>(string strUrl, T obj)
        {
            // The error is discarded here, so callers of this overload can tell failure only from
            // the returned value.
            entAttestationResponse oErr = null;
            return GetEntityObject<T>(strUrl, obj, ref oErr);
        }

        /// <summary>
        /// 获取实体对象；服务返回 "success": false 时，oErr 带回服务的回复
        /// </summary>
        public static T GetEntityObject<T>(string strUrl, T obj, ref entAttestationResponse oErr)
        {
            try
            {
                // A reply that is not a JSON object fails to parse, and the catch below handles
                // it.
                JObject oJson = JObject.Parse(GetString(strUrl));
                JToken oSuccess = oJson["success"];
                // Only an explicit boolean false counts as a server failure. A missing or
                // non-boolean success field is treated as success.
                if (oSuccess != null && oSuccess.Type == JTokenType.Boolean && !(bool)oSuccess)
                {
                    oErr = new entAttestationResponse();
                    oErr.success = false;
                    oErr.message = (string)oJson["message"];
                    JToken oResult = oJson["result"];
                    // When result is missing or null, the message is reused as the result text;
                    // otherwise result's JSON text is kept.
                    oErr.result = (oResult == null || oResult.Type == JTokenType.Null) ? oErr.message : oResult.ToString();
                    // Returns the caller's own obj, not null, so callers must also check oErr.
                    return obj;
                }
                // Deserializes the whole reply object, envelope included, into T.
                return oJson.ToObject<T>();
            }
            catch (Exception ex)
            {
                // Network and parse errors both land here, and oErr.result carries a readable
                // connection-failure text.
                oErr = new entAttestationResponse();
                oErr.success = false;
                oErr.message = ex.Message;
                oErr.result = "网络连接失败：" + ex.Message;
                // For reference types T this is null, unlike the server-failure path above.
                return default(T);
            }
        }

        /// <summary>
        /// GET 地址，返回 UTF-8 文本
        /// </summary>
        public static string GetString(string strUrl)
        {
            // No try here, so download errors reach the caller.
            using (WebClient oClient = new WebClient())
            {
                oClient.Encoding = Encoding.UTF8;
                return oClient.DownloadString(strUrl);
            }
        }

        /// <summary>
        /// 上传结束时服务的回复，失败（出错、取消、success 为 false 或没有 result）时返回 null
        /// </summary>
        public static entResponse GetUploadReply(UploadFileCompletedEventArgs e)
        {
            try
            {
                // Reading Result on a failed or cancelled operation would throw, so these checks
                // must come first.
                if (e.Error != null || e.Cancelled)
                {
                    return null;
                }
                entResponse oRes = JsonConvert.DeserializeObject<entResponse>(Encoding.UTF8.GetString(e.Result));
                // A reply counts only if it parsed, has success true and has a non-null result.
                return oRes != null && oRes.success && oRes.result != null ? oRes : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 下载图片到内存，失败返回 null
        /// </summary>
        public static MemoryStream PicIsOk(string strUrl)
        {
            try
            {
                using (WebClient oClient = new WebClient())
                {
                    // The MemoryStream wraps the downloaded bytes, so it stays usable after the
                    // client is disposed and starts at position 0.
                    return new MemoryStream(oClient.DownloadData(strUrl));
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 远程文件是否存在（返回 200）
        /// </summary>
        public static bool RemoteFileExists(string strUrl)
        {
            try
            {
                HttpWebRequest oRequest = (HttpWebRequest)WebRequest.Create(strUrl);
                // HEAD asks only for headers, so the file body is not downloaded.
                oRequest.Method = "HEAD";
                oRequest.Timeout = 5000;
                using (HttpWebResponse oResponse = (HttpWebResponse)oRequest.GetResponse())
                {
                    // Error statuses throw from GetResponse and end in the catch, so only an exact
                    // 200 returns true.
                    return oResponse.StatusCode == HttpStatusCode.OK;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
