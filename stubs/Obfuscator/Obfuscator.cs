// Stand-in for Unity IAP's Obfuscator: DeObfuscate returns the bytes it is given, NOT decoded; the mission forbids a working decoder.
namespace UnityEngine.Purchasing.Security
{
    public static class Obfuscator
    {
        /// <summary>The last call's arguments and result, so the host can see what was handed over.</summary>
        public static (byte[] data, int[] order, int key, byte[] result) last;

        public static byte[] DeObfuscate(byte[] data, int[] order, int key)
        {
            byte[] result = (byte[])data?.Clone();
            last = (data, order, key, result);
            return result;
        }
    }
}
