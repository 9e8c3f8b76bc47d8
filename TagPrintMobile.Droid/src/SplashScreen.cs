namespace TagPrintMobile.Droid
{
    using Android.App;
    using Android.Content.PM;
    using Cirrious.MvvmCross.Droid.Views;

    /// <summary>
    /// NoHistory removes the splash from the back stack once the app has started.
    /// </summary>
    [Activity(
        Label = "TagPrint Xpress Data"
        , MainLauncher = true
        , Icon = "@drawable/icon"
        , Theme = "@style/Theme.Splash"
        , NoHistory = true
        , ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashScreen : MvxSplashScreenActivity
    {
      public SplashScreen() : base(Resource.Layout.SplashScreen)
      {
      }
   }
}
