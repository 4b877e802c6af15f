/*
 * Column option values: None is 0, Recording is 15, and RecordingAndSigning is 31, which is
 * Recording plus bit 16.
 */
namespace VideoOS.Database
{
	public enum CreateColumnOptions
	{
		None,
		Recording = 15,
		RecordingAndSigning = 31
	}
}
