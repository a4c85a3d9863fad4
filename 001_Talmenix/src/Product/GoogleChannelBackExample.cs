namespace Talmenix.Product
{
    /// <summary>
    /// 提示: 该功能不是系统, 因此需要做关闭是否保存的弹窗功能, 这里做一个示例, 你也可以自行在这里进行操作.
    /// </summary>
    public class GoogleChannelBackExample : BabyEscapeInternationalModuleBase
    {
        /// <summary>
        /// Non-first scenes get no back action here; scene 1 still uses the base double-press quit.
        /// </summary>
        protected override void OnEscape(string sceneName)
        {
        }
    }
}
