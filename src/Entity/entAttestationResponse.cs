using System.Runtime.Serialization;

namespace SelroRex.Entity
{
    //操作成功返回内容 
    /*{“message”：”操作类型/是/否成功”,
 "result":"true/false",
  "success":true}*/
    //操作失败返回内容（错误码为5001 服务器无响应；5002 服务器通信异常；6001 ParamError参数错误；4001 ParamError参数错误；3xxx 第三方错误）
    /*   {
       “message”：”错误提示”,
       “success”：fasle}*/
    [DataContract]
   public class entAttestationResponse
    {
        /// <summary>
        /// 获取或设置 Message 的值。
        /// </summary>
       [DataMember]
        public string message { get; set; }
        /// <summary>
        /// 获取或设置 Result 的值。
        /// </summary>
        [DataMember]
        public string result { get; set; }
        /// <summary>
        /// 标记执行结果 - true || false
        /// </summary>
        [DataMember]
        public bool success { get; set; }
    }
}
