using System;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;

using UnityEngine;

namespace Toolbox
{
    public static class DeviceID
    {
        #region Members
        
        private static string _id = null;
        /// <summary>
        /// Holds SHA1 hex strings of MAC addresses, not the raw addresses; GetActiveMACAddresses
        /// fills it again on each call.
        /// </summary>
        public static List<object> MacAddresses = new List<object>();
        public static int m_currentMacAddress = 0;

      #endregion

        
        #region Properties

        #endregion
        
        #region Constructors

      static DeviceID()
        {
	        
            // FindID calls Android Java classes, so only an Android build looks the id up.
#if UNITY_ANDROID
            FindID();
#endif
        }

      #endregion

        public static string GetID()
        {
            return _id;
        }

        private static void FindID()
        {
            // on android see android.provider.Settings.Secure
            // When a device first starts up, a 64-bit number is generated at random, and stored away in a private secure partition of the flash memory. 
            // This number never changes over the lifetime of the device

            AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject contentResolver = obj_Activity.Call<AndroidJavaObject>("getContentResolver");

            AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
            // Reads ANDROID_ID through the content resolver of the current activity.
            _id = secure.CallStatic<string>("getString", contentResolver, "android_id");
        }

      /// <summary>
      /// Obtains the first active mac addresses
      /// </summary>
        public static string GetActiveMACAddresses()
        {
            MacAddresses.Clear();
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();

            foreach (NetworkInterface adapter in nics)
            {
                PhysicalAddress address = adapter.GetPhysicalAddress();

                byte[] bytes = address.GetAddressBytes();
                string macAddress = null;

                for (int i = 0; i < bytes.Length; i++)
                {
                    // Each byte becomes two upper-case hex digits joined by colons, for example
                    // 00:1A:2B:3C:4D:5E.
                    macAddress = macAddress + String.Format("{0}", bytes[i].ToString("X2"));
                    if (i != bytes.Length - 1)
                    {
                        macAddress = macAddress + ":";
                    }
                }

                // Interfaces that have no hardware address give no bytes and are left out of the
                // list.
                if (bytes.Length > 0)
                {
                    SHA1 sha1 = new SHA1CryptoServiceProvider();

                    // This is one implementation of the abstract class SHA1.
                    byte[] result = sha1.ComputeHash(Encoding.UTF8.GetBytes(macAddress.ToUpper()));
                    sha1.Dispose();
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < result.Length; i++)
                    {
                        sb.Append(result[i].ToString("X2"));
                    }

                    MacAddresses.Add(sb.ToString());

                }
            }

            // Resets the cursor so GetNextMacAddress starts from the second entry.
            m_currentMacAddress = 0;
            
            if (MacAddresses.Count == 0)
            {
                return "";
            }
            return MacAddresses[0].ToString();
        }

        /// <summary>
        /// Moves the shared cursor forward; once past the end it returns "" every time.
        /// </summary>
        public static string GetNextMacAddress()
        {
            m_currentMacAddress++;

            if (m_currentMacAddress < MacAddresses.Count)
            {
                return MacAddresses[m_currentMacAddress].ToString();

            }

            return "";
        }
    }
}
