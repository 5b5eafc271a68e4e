/*
 * Wraps Facebook SDK calls in callbacks that receive a success flag and parsed results. Each Graph
 * request passes an FB.API delegate that treats a non-empty result.Error as failure, decodes
 * result.Text with MiniJSON and walks nested dictionaries; a missing top-level key reports (false,
 * null). GetProfilePicture adds a second step: it downloads the returned image URL through a
 * coroutine on Toolbox.Coroutines.surrogate before calling onDone.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook;

namespace FacebookHelper
{
	public class FacebookFriend
	{
		public string id { get; private set; }
		public string name { get; private set; }
		
		/// <summary>
		/// Missing keys leave id or name null, and a value that is not a string also becomes null
		/// through the as cast.
		/// </summary>
		public FacebookFriend(IDictionary<string, object> dic)
		{
			object val;
			
			if (dic.TryGetValue("id", out val)) {
				this.id = val as string;
			}
			
			if (dic.TryGetValue("name", out val)) {
				this.name = val as string;
			}
		}

		public override string ToString()
		{
			return string.Format("[FacebookFriend {0} {1}]", id, name);
		}
	}
	
	public static class Utils
	{
		public static void Initialise(Action onDone, HideUnityDelegate hideUnityDelegate = null)
		{
			InitDelegate initDelegate = delegate()
			{
				onDone();
			};

			FB.Init(initDelegate, hideUnityDelegate);
		}
		
		/// <summary>
		/// Reports FB.IsLoggedIn rather than plain true, so an error-free response still yields
		/// false when FB.IsLoggedIn is false.
		/// </summary>
		public static void Login(string scope, Action<bool> onDone)
		{
			FacebookDelegate authResponseDelegate = delegate(FBResult result)
			{
				if (string.IsNullOrEmpty(result.Error)) {
					onDone(FB.IsLoggedIn);
				} else {
					onDone(false);
				}
			};
			
			FB.Login(scope, authResponseDelegate);
		}
		
		/// <summary>
		/// Keeps only entries whose status equals "granted"; entries lacking a status or permission
		/// are skipped, so success may come with an empty list.
		/// </summary>
		public static void GetPermissions(Action<bool, List<string>> onDone)
		{
			FacebookDelegate responseDelegate = delegate(FBResult result)
			{
				if (string.IsNullOrEmpty(result.Error)) {
					var dic = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
					object val;
					
					if (dic.TryGetValue("data", out val)) {
						var permissions = val as List<object>;
						List<string> permissionList = new List<string>(permissions.Count);
						int c;
						
						for (c = 0; c < permissions.Count; ++c) {
							val = permissions[c];
							dic = val as Dictionary<string, object>;
							
							if (dic.TryGetValue("status", out val)) {
								string status = val as string;
								
								if (status.CompareTo("granted") == 0) {
									if (dic.TryGetValue("permission", out val)) {
										permissionList.Add(val as string);
									}
								}
							}
						}
						
						onDone(true, permissionList);
					} else {
						onDone(false, null);
					}
				} else {
					onDone(false, null);
				}
			};
			
			FB.API("/me/permissions", HttpMethod.GET, responseDelegate, null);
		}
		
		/// <summary>
		/// Builds one FacebookFriend per element of the data array, in response order.
		/// </summary>
		public static void GetFriends(Action<bool, List<FacebookFriend>> onDone)
		{
			FacebookDelegate responseDelegate = delegate(FBResult result)
			{
				if (string.IsNullOrEmpty(result.Error)) {
					var dic = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
					object val;
					
					if (dic.TryGetValue("data", out val)) {
						var friends = val as List<object>;
						List<FacebookFriend> friendsList = new List<FacebookFriend>(friends.Count);
						int c;
						
						for (c = 0; c < friends.Count; ++c) {
							val = friends[c];
							dic = val as Dictionary<string, object>;

							friendsList.Add(new FacebookFriend(dic));
						}

						onDone(true, friendsList);
					} else {
						onDone(false, null);
					}
				} else {
					onDone(false, null);
				}
			};
			
			FB.API("/me/friends", HttpMethod.GET, responseDelegate, null);
		}
		
		public static void GetProfilePicture(string id, int width, int height, Action<bool, Texture> onDone)
		{
			FacebookDelegate responseDelegate = delegate(FBResult result) {
				if (string.IsNullOrEmpty(result.Error)) {
					var dic = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
					object val;
					string url = null;
					
					// The URL sits at picture.data.url in the response; if any level is absent,
					// url stays null and onDone gets false.
					if (dic.TryGetValue("picture", out val)) {
						dic = val as Dictionary<string, object>;
						
						if (dic.TryGetValue("data", out val)) {
							dic = val as Dictionary<string, object>;
							
							if (dic.TryGetValue("url", out val)) {
								url = val as string;
							}
						}
					}
		
					if (url != null) {
						WWW www = new WWW(url);

						Toolbox.Coroutines.surrogate.StartCoroutine(WaitForDownload(www, delegate() {
							if (!string.IsNullOrEmpty(www.error)) {
								onDone(false, null);
							} else {
								onDone(true, www.texture);
							}
						}));
					} else {
						onDone(false, null);
					}
				} else {
					onDone(false, null);
				}
			};
			
			// For id "123" and 50 by 50 this requests
			// /123?fields=picture.type(square).width(50).height(50).
			string query = string.Format("/{0}?fields=picture.type(square).width({1}).height({2})", id, width, height);
			FB.API(query, HttpMethod.GET, responseDelegate, null);
		}
		
		private static IEnumerator WaitForDownload(WWW www, Action onDone)
		{
			yield return www;
			
			onDone();
		}
		
		/// <summary>
		/// Inserts a newline after every brace, so {"a":1} becomes {\n"a":1}\n.
		/// </summary>
		private static string MakeJsonNice(string json)
		{
			var s = json.Replace("{", "{\n");
			s = s.Replace("}", "}\n");

			return s;
		}
	}
}
