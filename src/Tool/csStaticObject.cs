/*
 * Holds process-wide settings and session state as static fields. The service root is read from
 * App.config and normalized, and every endpoint prefix is built from it when the class
 * initializes. The current user fields are filled by csLoginToMain.Login and read by the view
 * models when they build request URLs. Version info, the cache root and shared windows also live
 * here.
 */
using System;
using System.Configuration;

namespace SelroRex.Tool
{
    /// <summary>
    /// 全局静态对象：服务地址、当前用户、版本和共享窗口
    /// </summary>
    public static class csStaticObject
    {
        /// <summary>
        /// 服务地址，来自 App.config 的 ServiceAddress，所有接口地址都由它拼出
        /// </summary>
        public static readonly string strServiceHead = GetServiceHead();
        /// <summary>
        /// Static initializers run in textual order, so strServiceHead must stay declared above
        /// these prefixes. Each prefix copies the root once, so later changes to one field do not
        /// affect the others.
        /// </summary>
        public static string strAttestationHead = strServiceHead;
        public static string strTopListHead = strServiceHead + "poetry/";
        public static string strclassHead = strServiceHead + "class/";
        public static string strBingHead = strServiceHead + "chant/";
        public static string strFavoriteHead = strServiceHead + "personal/";
        public static string strGetAllSchool = strServiceHead + "school/all.do";
        /// <summary>
        /// 验证通过后登录用的默认密码，来自 App.config 的 DefaultPassword
        /// </summary>
        public static string strDefaultPassword = ConfigurationManager.AppSettings["DefaultPassword"];

        #region 当前用户
        /// <summary>
        /// Empty until a login succeeds, so URLs built before then have an empty user segment.
        /// </summary>
        public static string strUserID = "";
        public static string strSchoolID = "";
        public static string strSchoolName = "";
        public static string strUserName = "";
        /// <summary>
        /// 年级下拉框的索引（0 为一年级）
        /// </summary>
        public static int nGrade = 0;
        /// <summary>
        /// Login sets this to false only for the user type "teacher".
        /// </summary>
        public static bool bIsStudents = true;
        #endregion

        #region 版本
        public static string strVersion = "";
        public static string strNewestVersion = "";
        public static string strNewestVersionUrl = "";
        /// <summary>
        /// true 使用主媒体地址，false 换成镜像地址（见 entPoetry）
        /// </summary>
        public static bool VersionInfo = true;
        #endregion

        /// <summary>
        /// 本地缓存根目录，缓存写在 strBufferPath\国学诵读\ 下
        /// </summary>
        public static string strBufferPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        /// <summary>
        /// Starts empty.
        /// </summary>
        public static string strSearch = "";

        #region 窗口
        public static System.Windows.Window oWin;
        public static System.Windows.Window oCore;
        public static Teacher_frm.frmReadAndStudent oReadStudent;
        #endregion

        private static string GetServiceHead()
        {
            // Falls back to a fixed local address when ServiceAddress is missing or empty.
            string strHead = ConfigurationManager.AppSettings["ServiceAddress"];
            if (string.IsNullOrEmpty(strHead))
            {
                strHead = "http://127.0.0.1:8080/";
            }
            return strHead.EndsWith("/") ? strHead : strHead + "/";
        }
    }
}
