namespace LorsaNo
{    
    /// <summary>
    /// 运动状态
    /// </summary>
    public enum MotionStates
    {
        /// <summary>
        /// Initial value, before any motion state is known.
        /// </summary>
        None,       //初始化
        Moving,     //运行中
        InPos,      //到位    
        Jogging,    //点动中
    }

    /// <summary>
    /// 回零状态
    /// </summary>
    public enum HomeStates
    {
        /// <summary>
        /// Initial value, distinct from NotHome.
        /// </summary>
        None,       //初始化
        NotHome,   //没回零
        Homing,     //回零中
        Homed,    //回零完成
    }
}
