/*
 * Encryption choices numbered from 0, where the default zero value is Disabled, followed by Des
 * and Aes.
 */
namespace VideoOS.Database
{
	public enum EncryptionAlgorithm
	{
		Disabled,
		Des,
		Aes
	}
}
