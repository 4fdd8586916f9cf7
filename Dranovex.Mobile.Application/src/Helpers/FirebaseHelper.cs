/*
 * Holds a nested static class with one custom event key, "Environment".
 */
using System;

namespace Dranovex.Mobile.Application.Helpers
{
    public class FirebaseHelper
    {
        public FirebaseHelper()
        {
        }

        public static class CustomEvents
        {

            public static readonly string Enviroment = "Environment";
        }
    }
}
