namespace Talmenix.Uno
{
    /// <summary>
    /// Underlying values run 0 to 7 in declared order. Inserting a member renumbers every later
    /// one, and the default is IgnoreFromAny.
    /// </summary>
    public enum AudioPlayMode
    {
        /// <summary>
        /// 如果当前有播放, 则会鲁莽地停止, 并立即播放传入的新clip;
        /// 如果当前没有播放, 则传入的clip直接播放
        /// </summary>
        IgnoreFromAny,
        /// <summary>
        /// 如果当前有播放, 而且正在播放的clip和所要播放的clip的key相同, 则会忽略本次播放, 不做任何动作; 
        /// 如果key不同, 等同于IgnoreFromAny模式该进行的动作;
        /// 如果当前没有播放, 等同于IgnoreFromAny模式该进行的动作
        /// </summary>
        IgnoreFromSameKey,
        /// <summary>
        /// 如果当前有播放, 则会鲁莽地停止, 并立即播放传入的新clip;
        /// 如果当前没有播放, 则传入的clip直接播放
        /// </summary>
        Interrupt,
        /// <summary>
        /// 如果当前有播放, 而且正在播放的clip和所要播放的clip的Priority相同或更低, 则会忽略本次播放, 不做任何动作;
        /// 如果key不同, 等同于IgnoreFromAny模式该进行的动作;
        /// 如果当前没有播放, 等同于IgnoreFromAny模式该进行的动作
        /// </summary>
        Priority,
        Multiple,
        MultipleIgnoreSameKey,
        /// <summary>
        /// 与Multiple相同, 传入的clip直接播放, 不影响当前的播放;
        /// 每次播放使用1附近的随机音调(pitch)
        /// </summary>
        RandomPitch,
        /// <summary>
        /// 同一时间只播放一个clip;
        /// 如果当前有播放, 则停止当前的clip, 并立即播放传入的新clip
        /// </summary>
        OnlyOne,
    }
}
