/*
 * One site; its Guid Id is placed into the license information request path.
 */
using System;

namespace VideoOS.IM.Server.Service.Licenses.DTOs
{
    internal sealed class Site
    {
        public Guid Id { get; set; }
    }
}
