namespace SelroRex.Tool
{
    /// <summary>
    /// Subclasses supply the actual playback. Pause is expected to toggle bIsPause.
    /// </summary>
    public abstract class basePlayer
    {
        /// <summary>
        /// 暂停状态
        /// </summary>
        public bool bIsPause = false;
        /// <summary>
        /// 开始播放
        /// </summary>
        public abstract void Play();
        /// <summary>
        /// 暂停播放
        /// </summary>
        public abstract void Pause();
        /// <summary>
        /// 停止播放
        /// </summary>
        public abstract void Stop();
        /// <summary>
        /// 播放文件路径
        /// </summary>
        protected string strPath = "";
        /// <summary>
        /// Setting Path does not reopen anything. AudioPlay reads strPath only when Play is called.
        /// </summary>
        public string Path { set { strPath = value; } get { return strPath; } }
    }
}
