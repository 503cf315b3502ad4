/*
 * Flag values name the analytics back ends, so targets combine bitwise, and All sets all four bits
 * (value 15).
 */
using System;

namespace H.Common.Analytics
{
    [Flags]
    public enum AnalyticsTarget
    {
        Tenjin = 1 << 0,
        HBI = 1 << 1,
        Firebase = 1 << 2,
        AppsFlyer = 1 << 3,
        All = Tenjin | HBI | Firebase | AppsFlyer
    }
}
