using System;
using System.Collections.Generic;
using GarlaLio;
using Telvonex.LoggerRegistryConfig;

namespace CustomTransform.TransformTable
{
	/// <summary>
	/// TransformTableService handles TransformTable services for camera
	/// </summary>
	public interface ITransformTableService
	{
		/// <summary>
		/// Check if the camera supports custom transform tables.
		/// </summary>
		/// <exception cref="Exception">when exceptional case</exception>
		bool IsSupported();

		/// <summary>
		/// Check if the protocol version is supported.
		/// </summary>
		bool IsSupportedVersion(Version version);

		/// <summary>
		/// Lists transform tables configured on the camera
		/// </summary>
		/// <returns>List of transform tables</returns>
		/// <exception cref="Exception"> When list fails.</exception>
		IEnumerable<TableDescription> ListTables();

		/// <summary>
		/// Gets a specific transformtable
		/// </summary>
		/// <param name="tableDescription">The description of table to get</param>
		/// <returns>Content of the get request to the camera</returns>
		/// <exception cref="Exception"> When send request fails to camera</exception>
		byte[] GetTable(TableDescription tableDescription);
	}
}
