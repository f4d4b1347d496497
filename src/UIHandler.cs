/*
 * Checks Firebase dependencies on Awake and tries to repair them if they are missing, then once
 * per launch turns on analytics collection. The repair runs asynchronously, so initialization
 * happens in its continuation and only if a recheck finds the dependencies available; otherwise it
 * only logs an error. The public methods each log one fixed sample analytics event.
 */
using UnityEngine;
using Firebase;
using Firebase.Analytics;

public class UIHandler : MonoBehaviour {

  public UnityEngine.GUISkin fb_GUISkin;


  Vector2 controlsScrollViewVector = Vector2.zero;
  Vector2 scrollViewVector = Vector2.zero;

  bool UIEnabled = true;
  string logText = "";
  const int kMaxLogSize = 16382;
  Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;
  /// <summary>
  /// Static, so it is shared by all instances and scenes; only the first successful initialization
  /// in a process enables collection.
  /// </summary>
  static bool isAnalyticsCollectionEnabled = false;

  // Use this for initialization
  void Awake()
  {

      dependencyStatus = FirebaseApp.CheckDependencies();
      if (dependencyStatus != Firebase.DependencyStatus.Available)
      {
          // The continuation runs after the repair attempt finishes, whatever the outcome, and
          // rechecks the status instead of trusting the task result.
          FirebaseApp.FixDependenciesAsync().ContinueWith(task =>
          {
              dependencyStatus = FirebaseApp.CheckDependencies();
              if (dependencyStatus == Firebase.DependencyStatus.Available)
              {
                  InitializeFirebase();
              }
              else
              {
                  Debug.LogError(
                  "Could not resolve all Firebase dependencies: " + dependencyStatus);
              }
          });
      }
      else
      {
          InitializeFirebase();
      }
  }

  void InitializeFirebase()
  {
      if (!isAnalyticsCollectionEnabled)
      {

          isAnalyticsCollectionEnabled = true;
          
          Debug.Log("Enabling data collection.");
          FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);

          Debug.Log("Set user properties.");

      }
  }

  void OnDestroy()
  {
   
  }

  public void AnalyticsLogin()
  {

      Debug.Log("Logging a login event.");
      FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin);
  }

  public void AnalyticsProgress()
  {
      Debug.Log("Logging a progress event.");
      // Uses a custom event name with a single float parameter; the other methods use Firebase's
      // predefined event and parameter constants.
      FirebaseAnalytics.LogEvent("progress", "percent", 0.4f);
  }

  public void AnalyticsScore()
  {

      Debug.Log("Logging a post-score event.");
      FirebaseAnalytics.LogEvent(
          FirebaseAnalytics.EventPostScore,
          FirebaseAnalytics.ParameterScore,
          42);

  }

  public void AnalyticsGroupJoin()
  {

      Debug.Log("Logging a group join event.");
      FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventJoinGroup,
                                  FirebaseAnalytics.ParameterGroupId,
                                  "spoon_welders");
  }

  public void AnalyticsLevelUp()
  {
      Debug.Log("Logging a level up event.");
      // The Parameter array overload carries several parameters in one event, and 5L makes the
      // level a long rather than a string or a double.
      FirebaseAnalytics.LogEvent(
          FirebaseAnalytics.EventLevelUp,
          new Parameter[]{
  new Parameter(FirebaseAnalytics.ParameterLevel, 5L),
  new Parameter(FirebaseAnalytics.ParameterCharacter, "mrspoon"),
  new Parameter("hit_accuracy", 3.14f)
          }
      );
  }




}
