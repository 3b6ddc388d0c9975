namespace MiteDex.pda.util
{
    /// <summary>
    /// 声明二、三、四元组
    /// </summary>
    public class MoreTuple
    {
        /// <summary>
        /// Each larger tuple inherits the smaller one, so a FourTuple can be passed wherever a
        /// TwoTuple or ThreeTuple is expected.
        /// </summary>
        public class TwoTuple<A, B>
        {
            public A first { get; set; }

            public B second { get; set; }
        }
        public class ThreeTuple<A, B, C> : TwoTuple<A, B>
        {
            public C third { get; set; }
        }

        public class FourTuple<A, B, C, D> : ThreeTuple<A, B, C>
        {

            public D fourth { get; set; }

        }
    }
}
