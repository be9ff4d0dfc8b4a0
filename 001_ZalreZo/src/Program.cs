using System;
using System.Threading;
using System.Windows.Forms;

namespace ZalreZo
{
    public static class Program
    {
        public static Core core;
        public static TZalreZoForm MainMessengerForm;
        public static PhotoLoader photoLoader;

        internal static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += Application_ThreadException;

            CarGRParams.CreateTable();
            CS.LoadSettings();
            core = new Core();
            photoLoader = new PhotoLoader();
            MainMessengerForm = new TZalreZoForm();
            try
            {
                Application.Run(MainMessengerForm);
            }
            catch (Exception ex)
            {
                // под Mono таймеры формы срабатывают и после Application.Exit
                if (!MainMessengerForm.CanClose)
                    new ExceptionForm(ex.Message, ex.ToString()).ShowDialog();
            }
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            new ExceptionForm(e.Exception.Message, e.Exception.ToString()).ShowDialog();
        }
    }
}
