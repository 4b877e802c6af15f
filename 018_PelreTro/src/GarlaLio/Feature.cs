namespace GarlaLio
{
	/// <summary>
	/// A camera feature that IFeatureService reads parameters of and builds JSON requests for.
	/// </summary>
	public class Feature
	{
	}

	/// <summary>
	/// One parameter of a camera feature.
	/// </summary>
	public class Parameter
	{
	}

	/// <summary>
	/// Describes one transform table that a camera holds.
	/// </summary>
	public class TableDescription
	{
	}
}
