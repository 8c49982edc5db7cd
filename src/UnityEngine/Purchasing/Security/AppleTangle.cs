namespace UnityEngine.Purchasing.Security {
    public class AppleTangle
    {
        public static byte[] Data() {
            return Obfuscator.DeObfuscate(data, order, key);
        }
        /// <summary>
        /// Decoded once by Convert.FromBase64String during type initialization, so a malformed
        /// string would make the first use of the class throw a TypeInitializationException.
        /// </summary>
        private static byte[] data = System.Convert.FromBase64String("WMlnjiIFdLBmhdg8ExIQERCykxAXIR4XEkQMAhAQ7hUUIRIQEO4hDJ5ikHHXCkoYPoOj6VVZ4XEpjwTkIQAXEkQVGwIbUGFhfXQxWH9yPyAsN3YxmyJ75hyT3s/6sj7oQntKdaAhSf1LFSOdeaKeDM90Yu52T3StZXh3eHJwZXQxc2gxcH9oMWFwY2WkK7zlHh8RgxqgMAc/ZcQtHMpzB2NwcmV4cnQxYmVwZXR8dH9lYj8hFRcCE0RCIAIhABcSRBUbAhtQYWEcFxg7l1mX5hwQEBQUERKTEBARTTFwf3UxcnRjZXh3eHJwZXh+fzFhurJgg1ZCRNC+PlCi6eryYdz3sl0OlJKUCogsVibjuIpRnz3FoIEDyQchBRcSRBUSAhxQYWF9dDFDfn5lVG8OXXpBh1CY1WVzGgGSUJYim5AniF08aab8nYrN4maK42fDZiFe0HUkMgRaBEgMooXm542P3kGr0ElBFxJEDB8VBxUFOsF4VoVnGO/lepwkIyAlISInSwYcIiQhIyEoIyAlIa/lYor/w3Ue2mheJcmzL+hp7nrZdp4ZpTHm2r09MX5hpy4QIZ2mUt7RciJm5isWPUf6yx4wH8urYghepA6Ayg9WQfoU/E9olTz6J7NGXUT9MX53MWV5dDFleXR/MXBhYX14cnBDdH14cH9ydDF+fzFleXhiMXJ0Yx6MLOI6WDkL2e/fpKgfyE8Nx9osmgiYz+hafeQWujMhE/kJL+lBGMI7l1mX5hwQEBQUESFzIBohGBcSRGshkxBnIR8XEkQMHhAQ7hUVEhMQZmY/cGFhfXQ/cn58PnBhYX10cnA3ITUXEkQVGgIMUGFhfXQxUnRjZRQREpMQHhEhkxAbE5MQEBH1gLgYuc1vMyTbNMTIHsd6xbM1MgDmsL0W/WwokppCMcIp1aCui14beu467RlPIZMQABcSRAwxFZMQGSGTEBUhhI9rHbVWmkrFByYi2tUeXN8FeMCRBTrBeFaFZxjv5XqcP1G35lZcbmF9dDFDfn5lMVJQIQ8GHCEnISUjf3Uxcn5/dXhleH5/YjF+dzFkYnQ18/rApmHOHlTwNtvgfGn89qQGBtgIY+RMH8RuTorjNBKrRJ5cTBzgYX10MVJ0Y2V4d3hycGV4fn8xUGRIthQYbQZRRwAPZcKmmjIqVrLEfiGTFaohkxKysRITEBMTEBMhHBcYkxARFxg7l1mX5nJ1FBAhkOMhOxc+IZDSFxk6FxAUFBYTEyGQpwuQomgxcGJiZHx0YjFwcnJ0YWVwf3J0PTFydGNleHd4cnBldDFhfn14cmhleX5jeGVoIAchBRcSRBUSAhxQYXN9dDFiZXB/dXBjdTFldGN8YjFwfXQxWH9yPyA3ITUXEkQVGgIMUGEZOhcQFBQWExAHD3llZWFiKz4+Zm5QuYnowNt3jTV6AMGyqvUKO9IOpgqsglM1AzvWHgynXI1PctlakQYiJ0shcyAaIRgXEkQVFwITREIgAj9Rt+ZWXG4ZTyEOFxJEDDIVCSEHMVJQIZMQMyEcFxg7l1mX5hwQEBDIJ27QlkTItoioI1PqycRgj2+wQ3h3eHJwZXh+fzFQZGV5fmN4ZWggQbubxMv17cEYFiahZGQw");
        /// <summary>
        /// Holds 61 entries, passed to the helper as they are, together with data.
        /// </summary>
        private static int[] order = new int[] { 27,29,55,9,56,26,39,23,46,55,47,45,24,49,24,25,48,20,30,23,50,21,57,25,41,38,57,48,29,29,36,47,41,54,51,54,36,41,39,43,53,43,56,52,48,51,52,53,48,57,56,55,54,56,59,59,56,57,58,59,60 };
        private static int key = 17;
    }
}
