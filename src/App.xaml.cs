/*
 * Shows a splash screen while the main window is built, keeps it visible for at least min_spl_time
 * milliseconds, then closes it and shows the main window.
 */
using devDept.Geometry;
using System.Windows;

namespace Telaio_equivalente
{
    /// <summary>
    /// Logica di interazione per App.xaml
    /// </summary>
    public partial class App : Application
    {
        const int min_spl_time = 3000; 
        public static MainWindow ParentWindowRef; 
        protected override void OnStartup( StartupEventArgs e )

        { 
            SplashScreen lo_Splash = new SplashScreen(); 
            lo_Splash.Show(); 
            System.Diagnostics.Stopwatch lo_StopWatch = new System.Diagnostics.Stopwatch(); 
            lo_StopWatch.Start(); 
            base.OnStartup( e); 
            MainWindow main = new MainWindow(); 
            lo_StopWatch.Stop(); 
            // If construction took 1200 ms, 1800 ms are left to sleep. If it took 3000 ms or more,
            // the result is zero or negative and no wait happens.
            int ll_Remaining = min_spl_time - ( int)lo_StopWatch.ElapsedMilliseconds; 
            if ( ll_Remaining > 0) System.Threading.Thread.Sleep( ll_Remaining); 
            lo_Splash.Close(); 
            this.MainWindow = main;
            main.Show();
        }
    }
}
