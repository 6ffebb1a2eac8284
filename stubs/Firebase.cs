// Stand-in for the Firebase SDK (Firebase.FirebaseApp and Firebase.Analytics): there is no Google
// service here, so the dependency check answers at once and analytics events are printed.
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public class FirebaseApp
    {
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, string parameterName, int parameterValue)
        {
            Debug.Log("Analytics event: " + name + " " + parameterName + "=" + parameterValue);
        }
    }
}
