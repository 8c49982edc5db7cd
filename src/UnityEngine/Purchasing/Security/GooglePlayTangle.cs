namespace UnityEngine.Purchasing.Security {
    public class GooglePlayTangle
    {
        public static byte[] Data() {
            return Obfuscator.DeObfuscate(data, order, key);
        }
        /// <summary>
        /// Decoded once, on first use. Invalid Base64 makes every Data() call throw a
        /// TypeInitializationException.
        /// </summary>
        private static byte[] data = System.Convert.FromBase64String("F4vq5MIMOHntaDUhJxLyKnC5FZICjVMqRIAhc+WcHLdi1cPMC/oeLIw3nYK9cq9rcMhercCzfTvVXR+9tzQ6NQW3ND83tzQ0Nak86u1u6VsLddoTgw8nhba0BEYnUdf7BhtoN57/tXgwSFbBzP1J20hK79OSYSroLbAMeEXsoR/KyfJw3+nomM6KgPn5+Ndzh3vTyyjMICxsZn5TorhqDwW3NBcFODM8H7N9s8I4NDQ0MDU2Ikvc5DspE9pcAKuRzQOCrPsrz0ah764vCujnE7UusJXdHB3virwLh3cE3kbDhKTqQttW6b/OxXI8FeeS5OGul8Dkuh5h0ggosPG2J0GC06da9ORtnizj8o59NTBvjimLah5KJ0YBLBwXqpv12Dc2NDU0");
        private static int[] order = new int[] { 9,10,8,10,12,13,7,11,9,11,13,13,12,13,14 };
        private static int key = 53;
    }
}
