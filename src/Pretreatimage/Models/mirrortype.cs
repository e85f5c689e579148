
    #region  镜像类型

    /// <summary>
    /// 镜像类型
    /// </summary>
    internal enum mirrortype {
        /// <summary>
        /// 水平镜像
        /// </summary>
        Horimirror,
        /// <summary>
        /// 垂直镜像
        /// </summary>
        vermirror,
        /// <summary>
        /// 水平和垂直镜像
        /// </summary>
        hvmirror
    }

    #endregion
