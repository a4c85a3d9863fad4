/*
 * Holds compile-time constants; because they are const, callers get the values copied in when they
 * are built.
 */
namespace Talmenix.Uno
{
    public static class UnoConst
    {
        public const string AssemblyName = "Talmenix.Uno";

        /// <summary>
        /// 脚本执行配置
        /// <example>
        /// 例如：某个Awake必须的优先执行，在Awake定义特性 ScriptExecutionOrder(UnoConst.SCRIPT_EXECUTION_ORDER)
        /// </example>
        /// </summary>
        public const short SCRIPT_EXECUTION_ORDER = -1000;
    }
}
