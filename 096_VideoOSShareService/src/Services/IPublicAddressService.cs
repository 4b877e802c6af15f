/*
 * Exposes the base address; the controller returns 404 when it is null.
 */
using System;

namespace VideoOS.ShareService.Services
{
    public interface IPublicAddressService
    {
        Uri PublicAddress { get; }
    }
}
