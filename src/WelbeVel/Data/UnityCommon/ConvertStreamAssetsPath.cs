/*
 * Resolves a file in the streaming assets folder to a path the caller can read and reports that
 * path through the OnResult event. On any platform other than WebGL, the combined streaming path
 * is reported at once, inside the GeneratePath call. On WebGL, a coroutine on the supplied
 * MonoBehaviour downloads the file with WWW, writes its bytes under the persistent data path using
 * the extensionless name, and reports that new path once the download finishes. Subscribers must
 * attach to OnResult before calling GeneratePath, because the non-WebGL result is raised during
 * the call.
 */
using System;
using System.IO;

using System.Collections;

using UnityEngine;

namespace WelbeVel.Data.UnityCommon
{
	public class ConvertStreamAssetsPath : IDisposable 
	{
		private readonly RuntimePlatform runtimePlatform;
		private readonly string streamingPath;
		private readonly string persistentDataPath;
		private readonly string fileNameWithoutExtention;
		private readonly string fileNameWithExtention;

		private MonoBehaviour monoBehaviour;

		private bool isDisposed;
		private bool debug;

		public event EventHandler<ResultArgs> OnResult;

		public ConvertStreamAssetsPath(string fileNameWithExtention, string fileNameWithoutExtention, MonoBehaviour monoBehaviour, bool debug = false)
		{
			this.runtimePlatform = Application.platform;
			this.streamingPath = Application.streamingAssetsPath;
			this.persistentDataPath = Application.persistentDataPath;

			// Only an exact empty string is rejected here; a null name passes this check.
			if (fileNameWithExtention == string.Empty)
				throw new ArgumentNullException("fileNameWithExtention");
			
			if (fileNameWithoutExtention == string.Empty)
				throw new ArgumentNullException("fileNameWithoutExtention");
			
			if (monoBehaviour == null)
				throw new ArgumentNullException("monoBehaviour");

			this.monoBehaviour = monoBehaviour;
			this.fileNameWithExtention = fileNameWithExtention;
			this.fileNameWithoutExtention = fileNameWithoutExtention;
			this.debug = debug;
		}

		~ConvertStreamAssetsPath()
		{
			this.Dispose(false);
		}

		public void Dispose()
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		public void GeneratePath()
		{
			if (debug)
			{
				Debug.Log("_streamingPath " + streamingPath);
				Debug.Log("_fileNameWithExtention " + fileNameWithExtention);
			}

			string path = Path.Combine(streamingPath, fileNameWithExtention);

			// Checks if current platform is not WebGL
			if (this.runtimePlatform != RuntimePlatform.WebGLPlayer)
				Result(path);


			// Will use '_monoBehaviour.StartCoroutine' if WebGL has been selected as the selected platform
			if (this.runtimePlatform == RuntimePlatform.WebGLPlayer && this.monoBehaviour != null)
			{
				// Here the result arrives on a later frame, after GeneratePath has returned, and
				// only while the MonoBehaviour keeps running its coroutines.
				this.monoBehaviour.StartCoroutine(ReadPath(path));
			}
		}

		private IEnumerator ReadPath(string url)
		{
			WWW wwwLocalFile = new WWW(url); // Opens the file from the streamingPath

			// Wait until the file is being Opened
			while (!wwwLocalFile.isDone)
				yield return null;
				
			ConvertPathIntoBytes(wwwLocalFile);
		}

		private void ConvertPathIntoBytes(WWW reader)
		{
			// The saved copy takes the extensionless name, so with fileNameWithoutExtention "data"
			// the bytes land at persistentDataPath + "/data".
			String newPath = persistentDataPath + "/" + fileNameWithoutExtention; // find persistent data path in system and build new path

			File.WriteAllBytes(newPath, reader.bytes); // Makes a file through the correct platform based on persistantDataPath so that the information won't get deleted

			Result(newPath);
		}
		
		private void Result(string result)
		{
			// The handler is copied to a local first, so a subscriber removed between the null
			// check and the call cannot cause a call on null.
			EventHandler<ResultArgs> handler = this.OnResult;

			if (handler != null)
				handler(this, new ResultArgs(result));
		}
		
		/// <summary>
		/// Only the MonoBehaviour reference is released; after disposal a WebGL GeneratePath starts
		/// no coroutine because of the null check there, and no result is raised.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (this.isDisposed == true)
				return;
			
			if (disposing)
			{
			}

			monoBehaviour = null;
			isDisposed = true;
		}
	}

	/// <summary>
	/// Carries the resolved path to OnResult subscribers.
	/// </summary>
	public class ResultArgs : EventArgs
	{
		private readonly string result;

		public ResultArgs(string result)
		{
			this.result = result;
		}

		public string Result
		{
			get { return result; }
		}
	}
}
