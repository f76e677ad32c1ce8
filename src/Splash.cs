/*
 * Keeps one splash form for the whole run and either shows it modally, which blocks the caller
 * until it closes, or hides it.
 */
namespace RalbeTia.Models 
{
    internal class Splash
    {
        private static frmSplash frmSplashScreen = new frmSplash();

        public static void Show(bool blShow) 
        {                       
            if (blShow) 
            {                
                frmSplashScreen.ShowDialog();                
            } 
            else 
            {                               
                frmSplashScreen.Hide();                
            }
        } // End Show

    } // End Splash
    
} // End namespace RalbeTia.Models
