/*
 * Holds two static factory delegates that return IDtoDAL instances; other code assigns them and
 * invokes them.
 */
namespace VideoOS.IM.Server.Service
{
    using System;

    using VideoOS.IM.Common.Service.Interfaces;

    public class GlobalWebApiAppDALInstanceSelector
    {
        public static Func<IDtoDAL> GetDtoDALImplementation;
        public static Func<IDtoDAL> GetDtoDALImplementationForBackground;
    }
}
