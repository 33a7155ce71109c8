/*
 * Holds device and app facts in static fields and resolves a geographic lookup driven by stored
 * settings. GeoLocation reads a rule from the "__Device" store: a server address, a regular
 * expression and a comma-separated key list. It downloads the server's response and copies the
 * matched capture groups into the location fields. It then saves those fields back to the store.
 * The Longitude, Latitude, IP and country getters return those fields, falling back first to
 * stored values and then to fixed defaults or the current region. All of this shares one static
 * StorageUtility, which UpdateGeoLocationRule replaces with a fresh instance read from disk.
 */
using System;
using System.Net.NetworkInformation;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Win32;

namespace MelraRel.Utilities
{
    public class DeviceUtility
    {
        /// <summary>
        /// Shared by every member here; GeoLocation reads the rule and writes results through it,
        /// and UpdateGeoLocationRule swaps in a new instance, so nothing should hold on to the old
        /// one.
        /// </summary>
        private static StorageUtility storage = new StorageUtility("__Device");
        /// <summary>
        /// Starts true so the first GeoLocation call in the process re-reads the rule from disk
        /// before downloading, even when the in-memory rule already looks usable.
        /// </summary>
        private static bool firstLocate = true;

        public static string AppVersion { get { return appVersion; } }
        public static string AppTitle { get { return appTitle; } }
        public static string DeviceId { get { return deviceId; } }
        public static string DeviceName { get { return deviceName; } }
        public static string DeviceManufacturer { get { return deviceManufacturer; } }
        public static string DeviceFirmwareVersion { get { return deviceFirmwareVersion; } }
        public static string DeviceHardwareVersion { get { return deviceHardwareVersion; } }
        public static string CellularMobileOperator { get { return cellularMobileOperator; } }
        public static string Platform { get { return platform; } }
        public static string OSVersion { get { return osVersion; } }
        public static string NetworkType { get { return ""; } }
        public static string MemorySize { get { return memorySize; } }
        public static string[] TrustEmulatorDeviceId { get { return new string[0]; } }
        public static bool IsEmulator { get { return true; } }
        /// <summary>
        /// A real device is trusted, and so is an emulator whose id TrustEmulatorDeviceId lists.
        /// </summary>
        public static bool IsTrustDevice
        {
            get
            {
                // Worked out on the first read and kept in isTrustDevice; later reads return the
                // kept value.
                if (isTrustDevice == null) isTrustDevice = !IsEmulator || Array.IndexOf(TrustEmulatorDeviceId, DeviceId) >= 0;
                return isTrustDevice.Value;
            }
        }

        /// <summary>
        /// Calls back true at once once a lookup has succeeded; otherwise reads the lookup rule
        /// back from the device store and then queries the configured server.
        /// </summary>
        public static void GeoLocation(Action<bool> completed)
        {
            // hasLocated is set only after a response matched the pattern, so a failed lookup is
            // tried again on the next call.
            if (hasLocated)
            {
                completed(true);
                return;
            }

            // Any failure along the way (an error, empty content, no match) calls back false and
            // leaves hasLocated and the stored values as they were.
            DownloadStringCompleted OnDownloadPositionCompleted = delegate (Exception error, string content, object state)
            {
                if (error == null)
                {
                    if (!string.IsNullOrEmpty(content))
                    {
                        string regx = storage.Get<string>("_geo_reg");
                        // Keys map to capture groups by position, group i+1 for key i, since group
                        // 0 is the whole match; with keys "ip,country" and a two-group pattern,
                        // group 1 sets ip and group 2 sets geoCountry, while a key with no group
                        // or an unknown name is skipped.
                        string[] keys = storage.Get<string>("_geo_keys").Split(',');

                        Regex r = new Regex(regx);
                        Match m = r.Match(content);
                        if (m.Success)
                        {
                            for (int i = 0; i < keys.Length; i++)
                            {
                                if (m.Groups.Count > i + 1)
                                {
                                    switch (keys[i])
                                    {
                                        case "country":
                                            geoCountry = m.Groups[i + 1].Value;
                                            break;
                                        case "countrycode":
                                            geoCountryCode = m.Groups[i + 1].Value;
                                            break;
                                        case "ip":
                                            ip = m.Groups[i + 1].Value;
                                            break;
                                        case "longitude":
                                            longitude = m.Groups[i + 1].Value;
                                            break;
                                        case "latitude":
                                            latitude = m.Groups[i + 1].Value;
                                            break;
                                    }
                                }
                            }

                            // Every location field is saved, including ones no key filled, which
                            // keep their earlier value (possibly a default a getter filled in).
                            storage.Set<string>("_ip", ip);
                            storage.Set<string>("_country", geoCountry);
                            storage.Set<string>("_country_code", geoCountryCode);
                            storage.Set<string>("_longitude", longitude);
                            storage.Set<string>("_latitude", latitude);
                            storage.Save();

                            hasLocated = true;

                            if (completed != null) completed(true);
                        }
                        else
                        {
                            if (completed != null) completed(false);
                        }
                    }
                    else
                    {
                        if (completed != null) completed(false);
                    }
                }
                else
                {
                    if (completed != null) completed(false);
                }
            };

            // Read here for the check below; the handler reads the pattern and keys again when the
            // response arrives.
            string server = storage.Get<string>("_geo_server");
            string reg = storage.Get<string>("_geo_reg");
            string keys_string = storage.Get<string>("_geo_keys");

            // A rule that fails these checks is never downloaded from; after the first call it is
            // re-read on every call until the store holds a usable one.
            if (firstLocate || string.IsNullOrEmpty(server) || !Uri.IsWellFormedUriString(server, UriKind.Absolute) || string.IsNullOrEmpty(reg) || string.IsNullOrEmpty(keys_string))
            {
                firstLocate = false;
                Action<bool> onUpdateGeoCompleted = delegate (bool success)
                {
                    if (success)
                    {
                        // Retries with the rule read back, which is usable, so the retry goes
                        // to the download; an unusable rule calls back false instead.
                        GeoLocation(completed);
                    }
                    else
                    {
                        if (completed != null) completed(false);
                    }
                };
                UpdateGeoLocationRule(onUpdateGeoCompleted);
            }
            else
            {
                // A plain GET with no parameters to the stored server; the response body goes to
                // the handler above.
                HttpUtility.DownloadString(new Uri(server), string.Empty, OnDownloadPositionCompleted);
            }
        }

        /// <summary>
        /// The rule (server, pattern, keys) is kept in the device store: it is read back from
        /// there, and answers whether it is usable.
        /// </summary>
        private static void UpdateGeoLocationRule(Action<bool> completed)
        {
            // The fresh instance loads what was last saved under "__Device", so entries set on the
            // old instance but not saved are dropped.
            storage = new StorageUtility("__Device");
            string server = storage.Get<string>("_geo_server");
            completed(!string.IsNullOrEmpty(server) && Uri.IsWellFormedUriString(server, UriKind.Absolute)
                && !string.IsNullOrEmpty(storage.Get<string>("_geo_reg")) && !string.IsNullOrEmpty(storage.Get<string>("_geo_keys")));
        }

        public static string Longitude
        {
            get
            {
                // The field wins, then the stored value, then "0"; once "0" is kept the store is
                // not read again, but a later successful GeoLocation overwrites the field
                // directly.
                if (string.IsNullOrEmpty(longitude))
                {
                    longitude = storage.Get<string>("_longitude");
                    if (string.IsNullOrEmpty(longitude))
                    {
                        longitude = "0";
                    }
                }
                return longitude;
            }
        }

        public static string Latitude
        {
            get
            {
                if (string.IsNullOrEmpty(latitude))
                {
                    latitude = storage.Get<string>("_latitude");
                    if (string.IsNullOrEmpty(latitude))
                    {
                        latitude = "0";
                    }
                }
                return latitude;
            }
        }

        public static string IP
        {
            get
            {
                if (string.IsNullOrEmpty(ip))
                {
                    ip = storage.Get<string>("_ip");

                    if (string.IsNullOrEmpty(ip))
                    {
                        // Same order as Longitude, with a loopback default.
                        ip = "127.0.0.1";
                    }
                }
                return ip;
            }
        }

        public static string GeoCountry
        {
            get
            {
                if (string.IsNullOrEmpty(geoCountry))
                {
                    geoCountry = storage.Get<string>("_country");
                    if (string.IsNullOrEmpty(geoCountry))
                    {
                        // Falls back to the current region's English name, e.g. "United States"
                        // for region US.
                        geoCountry = RegionInfo.CurrentRegion.EnglishName;
                    }
                }
                return geoCountry;
            }
        }

        public static string GeoCountryCode
        {
            get
            {
                if (string.IsNullOrEmpty(geoCountryCode))
                {
                    geoCountryCode = storage.Get<string>("_country_code");
                    if (string.IsNullOrEmpty(geoCountryCode))
                    {
                        geoCountryCode = RegionInfo.CurrentRegion.Name;
                    }
                }
                return geoCountryCode;
            }
        }

        public static string Country
        {
            get
            {
                // Unlike GeoCountry, this is always the current region and never the lookup
                // result.
                return RegionInfo.CurrentRegion.EnglishName;
            }
        }

        public static string CountryCode
        {
            get
            {
                return RegionInfo.CurrentRegion.Name;
            }
        }

        public static string UserAgent
        {
            get
            {
                // Built once on first read and cached, so DeviceManufacturer and DeviceName are
                // taken at that moment; with OS major version 8 or more, {0} fills both the MSIE
                // and IEMobile slots, giving "MSIE 10.0; Windows Phone 8.0; Trident/6.0;
                // IEMobile/10.0".
                if (string.IsNullOrEmpty(userAgent))
                {
                    string uaString = @"Mozilla/5.0 (compatible; MSIE {0}; Windows Phone {1}; Trident/{2}; IEMobile/{0}; ARM; Touch; {3}; {4})";
                    if (Environment.OSVersion.Version.Major >= 8)
                    {
                        userAgent = string.Format(uaString, "10.0", "8.0", "6.0", DeviceManufacturer, DeviceName);
                    }
                    else
                    {
                        userAgent = string.Format(uaString, "9.0", "7.5", "5.0", DeviceManufacturer, DeviceName);
                    }
                }
                return userAgent;
            }
        }

        // private
        private static string appVersion;
        private static string appTitle;

        private static string deviceId;
        private static string deviceName;
        private static string deviceManufacturer;
        private static string deviceFirmwareVersion;
        private static string deviceHardwareVersion;

        private static string cellularMobileOperator;
        private static string platform;
        private static string osVersion;
        private static string memorySize;

        private static bool? isEmulator;
        private static bool? isTrustDevice;

        //Location
        private static bool hasLocated = false;
        private static int locateFailedCount = 0;
        /// <summary>
        /// Null until a getter or GeoLocation fills them; the getters treat null and empty alike.
        /// </summary>
        private static string longitude = null;
        private static string latitude = null;
        private static string ip = null;
        private static string geoCountry = null;
        private static string geoCountryCode = null;

        private static string userAgent;
    }
}
