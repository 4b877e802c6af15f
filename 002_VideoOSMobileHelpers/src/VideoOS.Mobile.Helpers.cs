namespace VideoOS.Mobile.Helpers
{
    /// <summary> Action out helper. </summary>
    public static class ActionOutHelper
    {
        /// <summary>
        /// ActionBase for Out function parameter similar to Func
        /// 
        /// internal void Use()
        /// {
        ///            int i = 0;
        ///            Dosomething(out i);
        ///            Console.WriteLine("i was" + i);
        /// }
        /// 
        /// 
        /// void Dosomething(out int i)
        /// {
        ///            i = 2134;
        ///            Console.WriteLine("i set");
        /// }
        /// </summary>
        public delegate void OutAction<T1>(out T1 a);
        /// <summary>
        /// ActionBase for Out with 2 parameters function parameter similar to Func
        /// </summary>
        public delegate void OutAction<T1, T2>(out T1 a, out T2 b);
    }
}
