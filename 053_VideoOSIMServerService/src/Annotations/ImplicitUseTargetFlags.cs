using System;

namespace VideoOS.IM.Server.Service.Annotations
{
	/// <summary>
	/// Specify what is considered to be used implicitly for entities marked with 
	/// <see cref="T:JetBrains.Annotations.MeansImplicitUseAttribute"/> or <see cref="T:JetBrains.Annotations.UsedImplicitlyAttribute"/>.
	/// </summary>
	[Flags]
	public enum ImplicitUseTargetFlags
	{
		/// <summary>Only entity marked with attribute is considered used.</summary>
		Default = Itself,
		/// <summary> Entity marked with attribute is considered used.</summary>
		Itself = 1,
		/// <summary> Members of entity marked with attribute are considered used.</summary>
		Members = 2,
		/// <summary> Entity marked with attribute and all its members considered used.</summary>
		WithMembers = Itself | Members,
	}
}
