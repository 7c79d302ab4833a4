// Stand-in for the Firebase SDK's Firebase.InstanceId: the token is a GUID made once per process.
using System;
using System.Threading.Tasks;

namespace Firebase.InstanceId
{
    public class FirebaseInstanceId
    {
        static readonly FirebaseInstanceId defaultInstance = new FirebaseInstanceId();
        readonly string token = Guid.NewGuid().ToString();

        public static FirebaseInstanceId DefaultInstance
        {
            get { return defaultInstance; }
        }

        public Task<string> GetTokenAsync()
        {
            return Task.FromResult(token);
        }
    }
}
