namespace Talmenix.Product
{
    /// <summary>
    /// 媒体类型
    /// </summary>
    public class MediaType
    {
        /// <summary>
        /// 1独立应用
        /// </summary>
        public const string INDEPENDENT = "1";
        /// <summary>
        /// 2宝宝多面应用
        /// </summary>
        public const string ALL_AGE = "2";
        /// <summary>
        /// 3单年龄主题应用
        /// </summary>
        public const string ONE_AGE = "3";
    }
}
