/*
 * Registers Windows performance counter categories described by two XML files embedded in the
 * assembly. Install handles the files in order, reading each resource as text and passing it to
 * SetupPerformanceCounters. That method parses the text, deletes any existing categories with the
 * same names and recreates them with their counters. Parse, delete and create failures are logged
 * and rethrown, so a failure stops the files that follow.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

using VideoOS.Installer.Logging;
using System.Globalization;

namespace ClientInstallerPlugin
{
	public class PerformanceCounters
	{
		public void Install()
		{
			LogManager.Write("SetupPerformanceCounters(), Performance counter setup started.");

			foreach (var filename in new[] { "SCPerformanceCounters.xml", "VideoImagePerformanceCounters.xml" })
			{
				var xml = ReadPerformanceCounters(filename);
				SetupPerformanceCounters(filename, xml);
			}

			LogManager.Write("SetupPerformanceCounters(), Performance counter setup finished.");
		}

		private string ReadPerformanceCounters(string filename)
		{
			// The resource name is the namespace prefix plus the file name, e.g.
			// ClientInstallerPlugin.SCPerformanceCounters.xml; a missing resource gives a null
			// stream, which the StreamReader constructor rejects with ArgumentNullException.
			using (var stream = GetType().Assembly.GetManifestResourceStream(string.Format(CultureInfo.InvariantCulture, "ClientInstallerPlugin.{0}", filename)))
			using (var reader = new StreamReader(stream))
			{
				return reader.ReadToEnd();
			}
		}

		private void SetupPerformanceCounters(string filename, string xml)
		{
			// The error callback logs the file name and rethrows, so a malformed file aborts setup
			// at Parse.
			var configuration = new VideoOS.Shared.PerformanceCounters.Configuration(
				xml, error =>
				{
					LogManager.Write(string.Format("SetupPerformanceCounters(), Error parsing performance counter xml: \"{0}\" with error: {1}.", filename, error.Message));
					throw error;
				});
			configuration.Parse();

			try
			{
				// Every category in the file is deleted before any is created, because Create
				// throws when the category already exists; if a later Create fails, the categories
				// after it stay deleted.
				foreach (var counter in configuration.Definitions.Keys)
				{
					if (PerformanceCounterCategory.Exists(counter.Name))
					{
						LogManager.Write(string.Format("SetupPerformanceCounters(), Deleting performance counter category: {0}.", counter.Name));
						PerformanceCounterCategory.Delete(counter.Name);
					}
				}
			}
			catch (Exception oEx)
			{
				LogManager.Write(string.Format("SetupPerformanceCounters(), Failed to delete performance counter category: {0}.", oEx.Message));
				throw;
			}

			try
			{
				foreach (var category in configuration.Definitions)
				{
					var creationData = new CounterCreationDataCollection();
					foreach (var counter in category.Value)
					{
						// Each counter goes in before its base, because average, multi-timer and
						// fraction types need their base counter directly after them in the
						// collection.
						creationData.Add(counter);

						switch (counter.CounterType)
						{
							case PerformanceCounterType.AverageTimer32:
							case PerformanceCounterType.AverageCount64:
								// For example, an AverageTimer32 counter named Decode Time gets an
								// AverageBase counter named Decode Time Base with empty help text.
								creationData.Add(new CounterCreationData(counter.CounterName + " Base", string.Empty, PerformanceCounterType.AverageBase));
								break;

							case PerformanceCounterType.CounterMultiTimer:
							case PerformanceCounterType.CounterMultiTimer100Ns:
							case PerformanceCounterType.CounterMultiTimerInverse:
							case PerformanceCounterType.CounterMultiTimer100NsInverse:
								creationData.Add(new CounterCreationData(counter.CounterName + " Base", string.Empty, PerformanceCounterType.CounterMultiBase));
								break;

							case PerformanceCounterType.RawFraction:
								creationData.Add(new CounterCreationData(counter.CounterName + " Base", string.Empty, PerformanceCounterType.RawBase));
								break;

							case PerformanceCounterType.SampleFraction:
								creationData.Add(new CounterCreationData(counter.CounterName + " Base", string.Empty, PerformanceCounterType.SampleBase));
								break;
						}
					}

					LogManager.Write(string.Format("SetupPerformanceCounters(), Creating performance counter category: {0}", category.Key.Name));
					// Single-instance categories hold one value per counter on the machine, with
					// no named instances.
					PerformanceCounterCategory.Create(category.Key.Name, category.Key.Help, PerformanceCounterCategoryType.SingleInstance, creationData);
				}
			}
			catch (Exception oEx)
			{
				LogManager.Write(string.Format("SetupPerformanceCounters(), Failed to create performance counter category: {0}.", oEx.Message));
				throw;
			}
		}
	}
}
