/*
 * Reports an exception to App Center Crashes, then shows an alert whose title and text depend on
 * the exception type.
 */
using System;
using System.Net.Http;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace QuariTro.XPlatform
{
    public static class ExceptionHandler
    {

        /// <summary>
        /// Log the exception
        /// </summary>
        /// <param name="ex"></param>
        public static void LogException(Exception ex)
        {
            Crashes.TrackError(ex);
        }

        public static void HandleException(Exception ex)
        {
            //Log / Report the exception
            LogException(ex);


            String title = "Unknown Error";

            String message = String.Empty;
            // Whatever title and message hold here, GetDisplayMessage overwrites both.
            GetDisplayMessage(ex, ref title, ref message);

            ApplicationMessageBox.Show(message, title);

        }


        /// <summary>
        /// Only HttpRequestException and NullReferenceException show their own message.
        /// WcfConnection throws the former for a non-success status. Every other type gets the
        /// generic text.
        /// </summary>
        public static void GetDisplayMessage(Exception ex, ref String title, ref String message)
        {
            title = "Unknown Error";
            message = "An unknown error has occurred, please try again";

            if (ex is HttpRequestException)
            {
                title = "Connection Error";
                message = ex.Message;
            }

            if (ex is NullReferenceException)
            {
                title = "Null Reference";
                message = ex.Message;
            }
        }
    }
}
