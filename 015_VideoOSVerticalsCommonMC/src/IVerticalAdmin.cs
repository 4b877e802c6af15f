/*
 * Describes a vertical solution: its identity, display and node names, icon, custom license type
 * and the bundles it groups.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace VideoOS.Verticals.Common.MC
{
    public interface IVerticalAdmin
    {
        Guid Id { get; }
        string Name { get; }
        string NodeName { get; }
        Image Icon { get; }
        IEnumerable<IBundleAdmin> Bundles { get; }
        string CustomLicenseType { get; }
    }
}
