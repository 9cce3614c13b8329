using System.Runtime.Serialization;

namespace SelroRex.Entity
{
   /// <summary>
   /// Standard service envelope. result is typed as the shared entLisDistract, so one type serves
   /// every reply shape.
   /// </summary>
   [DataContract]
   public class entResponse
    {
        /// <summary>
        /// 获取或设置 Message 的值。
        /// </summary>
       [DataMember]
       public string message { get; set; }
       /// <summary>
       /// The result object, left null when the reply carries none.
       /// </summary>
       [DataMember]
       public entLisDistract result { get; set; } 
        /// <summary>
        /// 标记执行结果 - true || false
        /// </summary>
       [DataMember]
       public bool success { get; set; }
    }
}
