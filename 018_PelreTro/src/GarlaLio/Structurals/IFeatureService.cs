using GarlaLio;
using System;

namespace GarlaLio.Structurals
{
	/// <summary>
	/// GetJsonRequestData can throw FormatException when parameter values cannot be turned into
	/// bytes.
	/// </summary>
	public interface IFeatureService
	{
		/// <exception cref="Exception"> For an issue with attaining a value</exception>>
		Parameter GetParameter(Feature feature, int parameterIndex);

		/// <exception cref="FormatException">Thrown when parameter values can't be converted to bytes</exception>
		string GetJsonRequestData(Feature feature);
	}
}
