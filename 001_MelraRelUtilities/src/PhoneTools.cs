/*
 * Static entry points for opening details, a review, links and email; every method body is empty,
 * so each call returns at once.
 */
using System;

namespace MelraRel.Utilities
{
    public class PhoneTools
    {
        public static void OpenDetail(string contentIdentifier)
        {
        }

        public static void Review()
        {
        }

        public static void OpenURL(string url)
        {
        }

        public static void OpenURL(Uri url)
        {
        }

        public static void Email(string to, string body, string subject)
        {
        }
    }
}
