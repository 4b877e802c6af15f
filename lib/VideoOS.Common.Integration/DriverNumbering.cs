// Driver numbers of the device drivers: the drivers built on the I/O driver framework (ICP drivers, e.g. part 099's
// VPS driver, number 20002) take the numbers from 20000 to 29999; cameras' drivers the numbers below.
namespace VideoOS.Common.Integration
{
    public static class DriverNumbering
    {
        public const int FirstIcpDriverNumber = 20000;
        public const int LastIcpDriverNumber = 29999;

        public static bool IsIcpDriver(int driverNumber) => driverNumber >= FirstIcpDriverNumber && driverNumber <= LastIcpDriverNumber;
    }
}
