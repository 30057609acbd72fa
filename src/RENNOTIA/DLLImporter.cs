/*
 * Loads a game logic assembly as a coroutine and reports progress through an optional callback,
 * which gets a fraction from 0 to 1 and a status text. Static flags choose the source. iOS loads
 * nothing, and neither does a false IsUsing. IsInMemory loads the assembly by name. The Windows
 * editor reads a local file. Every other case makes a versioned download. The loaded assembly is
 * stored in the shared static DllAssembly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace RENNOTIA;

public class DLLImporter : MonoBehaviour
{
	public static bool IsUsing;

	public static bool IsLoadingFile = true;

	/// <summary>
	/// When true, the assembly is loaded by name rather than from bytes.
	/// </summary>
	public static bool IsInMemory = true;

	protected static string DLLName = "Logic_Dll";

	protected static Assembly DllAssembly;

	private void Awake()
	{
	}

	public IEnumerator LoadDllDefault(Action<float, string> progressCallBack)
	{
		return LoadDll(DLLName, progressCallBack);
	}

	private void OutputMessage(float progress, string text, Action<float, string> progressCallBack)
	{
		if (progressCallBack != null)
		{
			progressCallBack(progress, text);
		}
	}

	public IEnumerator LoadDll(string dllName, Action<float, string> progressCallBack)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			yield return null;
		}
		else if (IsUsing)
		{
			if (!IsInMemory)
			{
				byte[] dllData = null;
				// In the editor, the network is skipped and the raw dll is read from disk.
				if (IsLoadingFile && Application.platform == RuntimePlatform.WindowsEditor)
				{
					string outputText = "加载脚本资源";
					OutputMessage(0f, outputText, progressCallBack);
					string testFlag = Application.dataPath + "/testFlag";
					string dllPath = "/DllData_pc/" + dllName + ".dll";
					// A testFlag file inside the Assets folder selects the DllData_pc folder in
					// the project root above Assets, instead of the one inside Assets.
					if (File.Exists(testFlag))
					{
						int pos = Application.dataPath.IndexOf("Assets");
						string rootPath = Application.dataPath.Substring(0, pos);
						string path = rootPath + dllPath;
						dllData = File.ReadAllBytes(path);
					}
					else
					{
						dllData = File.ReadAllBytes(Application.dataPath + dllPath);
					}
					OutputMessage(1f, outputText, progressCallBack);
				}
				else
				{
					string dllVersionUrl = ClientSetting.Instance.GetStringValue("dllVersionUrl");
					string outputText = "加载脚本信息";
					OutputMessage(0f, outputText, progressCallBack);
					WWW versionControl = new WWW(dllVersionUrl);
					while (!versionControl.isDone)
					{
						if (progressCallBack != null)
						{
							OutputMessage(versionControl.progress, outputText, progressCallBack);
						}
						yield return null;
					}
					int version = 0;
					string remoteUrl = string.Empty;
					// On success, the text is parsed into key/value pairs. A parsed version is
					// also saved to PlayerPrefs, so later runs whose fetch fails can reuse it.
					if (versionControl.error == null)
					{
						string content = versionControl.text;
						byte[] bytes = Encoding.ASCII.GetBytes(content);
						ByteReader byteReader = new ByteReader(bytes);
						Dictionary<string, string> versionData = byteReader.ReadDictionary();
						string value;
						if (versionData.TryGetValue("version", out value))
						{
							if (int.TryParse(value, out var result))
							{
								version = result;
								PlayerPrefs.SetInt("dllVersion", version);
							}
						}
						versionData.TryGetValue("url", out remoteUrl);
						outputText = "加载脚本信息成功";
					}
					else
					{
						// If the version fetch fails, the last saved version is used, or 0 if none
						// was ever saved.
						version = PlayerPrefs.GetInt("dllVersion", 0);
						outputText = "加载脚本信息失败";
					}
					OutputMessage(1f, outputText, progressCallBack);
					yield return new WaitForSeconds(0.3f);
					outputText = "加载脚本资源中";
					OutputMessage(0f, outputText, progressCallBack);
					string url = remoteUrl;
					// TryGetValue leaves remoteUrl null when the key is missing, so both null and
					// empty fall back to the configured dllUrl.
					if (url == null || url.Length == 0)
					{
						url = ClientSetting.Instance.GetStringValue("dllUrl");
					}
					// Unity reuses a bundle already cached for this url and version, so raising
					// the version number forces a fresh download.
					WWW www = WWW.LoadFromCacheOrDownload(url, version);
					while (!www.isDone)
					{
						OutputMessage(www.progress, outputText, progressCallBack);
						yield return null;
					}
					if (www.error != null)
					{
						outputText = "加载脚本资源失败";
						OutputMessage(1f, outputText, progressCallBack);
						// The coroutine ends here without setting DllAssembly.
						yield break;
					}
					else
					{
						outputText = "加载脚本资源成功";
						OutputMessage(1f, outputText, progressCallBack);
					}
					AssetBundle assetBundle = www.assetBundle;
					TextAsset textAsset = assetBundle.Load(dllName, typeof(TextAsset)) as TextAsset;
					dllData = textAsset.bytes;
				}
				// Bytes from both the editor file and the bundle pass through DoDecryption before
				// Assembly.Load.
				dllData = DoDecryption(dllData);
				DllAssembly = Assembly.Load(dllData);
			}
			else
			{
				DllAssembly = Assembly.Load(DLLName);
			}
		}
		yield return null;
	}

	private static byte[] DoDecryption(byte[] data)
	{
		// Returns the bytes as given, so they are loaded unchanged.
		return data;
	}

	public static void ShowWarnning(string text)
	{
		Tips.SetTipsText("没有加载dll..", "ok");
	}
}
