// Stand-in for Unity IAP's Obfuscator: DeObfuscate returns the bytes it is given, NOT decoded; the mission forbids a working decoder.
namespace UnityEngine.Purchasing.Security
{
    public static class Obfuscator
    {
        public static byte[] DeObfuscate(byte[] data, int[] order, int key) => (byte[])data?.Clone();
    }
}
