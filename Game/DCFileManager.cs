/*
 * Stores DCFileData objects as DES-encrypted BinaryFormatter files and keeps them in a static
 * cache keyed by userID plus path. getFileData reads from the cache, then the persistent data
 * folder, then a bundled Resources asset under data/, and merges a freshly loaded file that has a
 * merge rule with the bundled copy through versionUpdate. Changes stay in the cached object until
 * writeCacheFile or saveDataFile writes it back. A second store in the Android internal files
 * folder is read without caching or merging.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;

public static class DCFileManager
{
    /// <summary>
    /// Callers receive the cached instance itself, so an edit made by one reader is seen by every
    /// other.
    /// </summary>
    static Hashtable fileCache = new Hashtable(); //잠시 붙들고 있는 놈
    /// <summary>
    /// Changing this changes every key and file name built afterward; entries made under another id
    /// stay cached.
    /// </summary>
    public static string userID = string.Empty;//게임에서 유저 세팅할때 사용

    /// <summary>
    /// Asks the current Unity activity for getFilesDir through JNI and returns its absolute path;
    /// if any JNI step throws, the exception is logged and the empty string is returned.
    /// </summary>
    public static string internalPath  
    { 
        get
        {
            string result = string.Empty;
            try 
            {    
                const string FIND_INTERNAL_PATH_JAVA = "android/content/ContextWrapper"; 
                const string GET_INTERNAL_PATH_METHOD = "getFilesDir"; 

                IntPtr clazz = AndroidJNI.FindClass(FIND_INTERNAL_PATH_JAVA);    
                IntPtr getFilesDirId = AndroidJNIHelper.GetMethodID(clazz, GET_INTERNAL_PATH_METHOD, "()Ljava/io/File;");     

                using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using(AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))    
                    {    
                        IntPtr file = AndroidJNI.CallObjectMethod (obj_Activity.GetRawObject(), getFilesDirId, new jvalue[0]);    

                        //File

                        IntPtr fileRef = AndroidJNI.FindClass ("java/io/File");    
                        IntPtr getAbsolutePath = AndroidJNIHelper.GetMethodID (fileRef, "getAbsolutePath", "()Ljava/lang/String;");        

                        result = AndroidJNI.CallStringMethod (file, getAbsolutePath, new jvalue[0]);     

                        if (result!=null) 
                        {    
                            Debug.Log("Got internal path: "+result);    
                        } 
                        else 
                        {    
                            Debug.Log("Using fallback path");   
                            result = "/data/data/*** YOUR PACKAGE NAME ***/files";     
                        }    
                    }    
                }

            } 
            	catch (Exception e) 
            {    
                Debug.Log(e.ToString());    
            }    
            return result;    
        }
    }



	//여긴 받아서 리드온리 데이터 쓸때 
    public static DCFileData readFile(string path)
    {
    	return getFileData(path);
    }

    //데이터 베이스에서 쓰는건 이것만
    public static void InsertFileDataToCache(string path, DCFileData data)
    {
    	string tempPath = null;
    	// E.g. userID "u1" and path "save" give key "u1save" and file "u1save.bytes"; with no
    	// userID the key is just "save".
    	if(!string.IsNullOrEmpty(userID))//다른 유저 관리시 id 처리
    		tempPath = userID+path;
    	else
    		tempPath = path;

    	// An existing entry is never replaced here; the first object inserted for a key stays.
    	if(!fileCache.ContainsKey(tempPath))
    		fileCache[tempPath] = data;
    }

    //캐시에 쌓인 파일을 파일로 씀
    public static void writeCacheFile(string path)
    {
    	string tempPath = null;
    	if(!string.IsNullOrEmpty(userID))//다른 유저 관리시 id 처리
    		tempPath = userID+path;
    	else
    		tempPath = path;

    	try
    	{
	    	// Nothing is written for a key that isn't cached, and any write error is swallowed, so
	    	// the caller gets no signal of failure.
	    	if(fileCache.ContainsKey(tempPath))
	    	{
	    		(fileCache[tempPath] as DCFileData).writeTime = DateTime.Now;
	    		EncryptAndSerialize<DCFileData>(Application.persistentDataPath + "/"+ tempPath + ".bytes",fileCache[tempPath] as DCFileData);
	    	}
    	}
    	catch
    	{}
    }

    //데이터베이스에서 데이터들쓰고 나서, 업데이트 종료시 쓰는 곳
    public static void saveDataFile(string path)
    {
    	string tempPath = null;
    	if(!string.IsNullOrEmpty(userID))//다른 유저 관리시 id 처리
    		tempPath = userID+path;
    	else
    		tempPath = path;

    	try
    	{
	    	// Same steps as writeCacheFile: stamp writeTime, then encrypt the cached object to
	    	// persistentDataPath/key.bytes.
	    	if(fileCache.ContainsKey(tempPath))
	    	{
	    		(fileCache[tempPath] as DCFileData).writeTime = DateTime.Now;
	    		EncryptAndSerialize<DCFileData>(Application.persistentDataPath + "/"+ tempPath + ".bytes",fileCache[tempPath] as DCFileData);
	    	}
    	}
    	catch
    	{}
    }

    //사용 안함 이제!!!
    public static void writeDCFileData(string path, DCFileData fileData)
    {
    	fileData.writeTime = DateTime.Now;
    	EncryptAndSerialize<DCFileData>(path,fileData);
    }

    //사용 안함 이제!!!
	public static void writeFileData(string path, DCFileData fileData)
	{
		fileData.writeTime = DateTime.Now;
		 Debug.Log(Application.persistentDataPath + "/"+ path + ".bytes");
		EncryptAndSerialize<DCFileData>(Application.persistentDataPath + "/"+ path + ".bytes",fileData);
		// The cache key here is path alone, without the userID prefix the other methods add.
		fileCache[path] = fileData;
	}

	//사용 안함 이제!!!
	public static DCFileData readDCFileData(string path)
	{
		return DecryptAndDeserialize<DCFileData>(path);
	}

	//예전 데이터
	public static DCFileData getFileData(string path)
	{
		DCFileData result;
    	string tempPath = null;
    	if(!string.IsNullOrEmpty(userID))//다른 유저 관리시 id 처리
    		tempPath = userID+path;
    	else
    		tempPath = path;

       	// A cache hit returns the stored object without touching readTime or checking versions.
       	if(fileCache.ContainsKey(tempPath))
		{
       		result = fileCache[tempPath] as DCFileData;
		}
		else
		{
			try
			{
				//있으면 불러오기
				result = DecryptAndDeserialize<DCFileData>(Application.persistentDataPath + "/"+ tempPath + ".bytes");
			}
			catch
			{
				try
				{
					result = DecryptAndDeserializeFromTextAsset<DCFileData>("data/" + path);
				}
				catch
				{
					return null;
				}
			}
			result.readTime = DateTime.Now;
			// Caching before versionUpdate matters: versionUpdate calls getFileData again, which
			// now hits the cache and gets this same object instead of loading and recursing.
			fileCache[tempPath] = result;
			if(result.versionControlType != DCFileVersionControlType.noControl && result.versionControlType != DCFileVersionControlType.DCDefault)
			{
				versionUpdate(path);
			}
		}
		return result;
	}

	//저장된 예전 데이터(최신버전 버전관리가 필요함)
	public static DCFileData getInnerFileData(string path)
	{
		DCFileData result;
    	string tempPath = null;
    	if(!string.IsNullOrEmpty(userID))//다른 유저 관리시 id 처리
    		tempPath = userID+path;
    	else
    		tempPath = path;

    	
    
		try
		{
			//있으면 불러오기
			result = DecryptAndDeserialize<DCFileData>(internalPath + "/"+ tempPath + ".bytes");
		}
		catch
		{
			try
			{
				result = DecryptAndDeserializeFromTextAsset<DCFileData>("data/" + path);
			}
			catch
			{
				return null;
			}
		}
		
		return result;
	}

	//파일 데이터 본문
	public static object readFileBody(string path)
	{
		DCFileData tempDCFileData = getFileData(path);
		if(tempDCFileData != null)
		    return tempDCFileData.FileBody;

		return null;
	}

	//내부 저장 데이터 본문, 버전관리 안함
	public static object readInnerFileBody(string path)
	{
		DCFileData tempDCFileData = getInnerFileData(path);
		if(tempDCFileData != null)
		    return tempDCFileData.FileBody;
		
		return null;
	}

	//최초 실행시에만 사용함 아주 예전 데이터 오리지널
	private static DCFileData LoadOriginalData(string path)
	{
		DCFileData originalData;
		try
		{
			originalData = DecryptAndDeserializeFromTextAsset<DCFileData>("data/" + path);
		}
		catch
		{
			return null;
		}
		return originalData;
	}

	//최초 실행시에만 사용함 오리지널
	public static void writeInitInnerFile(string path)
	{
		// Copies the bundled asset for path into the internal folder under the user-prefixed name,
		// replacing any file there; a missing asset or failed write does nothing.
		DCFileData originalData = LoadOriginalData(path);
		if(originalData == null)
			return;

    	string tempPath = null;
    	if(!string.IsNullOrEmpty(userID))//다른 유저 관리시 id 처리
    		tempPath = userID+path;
    	else
    		tempPath = path;
		try
    	{
    		originalData.writeTime = DateTime.Now;
    		EncryptAndSerialize<DCFileData>(internalPath + "/"+ tempPath + ".bytes",originalData);
    	}
    	catch
    	{}
	}

	//사용 안함
	public static object readDCFileBody(string path)
	{
		DCFileData tempDCFileData = readDCFileData(path);
		if(tempDCFileData != null)
		    return tempDCFileData.FileBody;

		return null;
	}

	
	//아바타 데이터 움직일때(C2S)
	public static byte[] ObjectToByteArray(string path)
	{
       	string tempPath = null;
    	if(!string.IsNullOrEmpty(userID))//다른 유저 관리시 id 처리
    		tempPath = userID+path;
    	else
    		tempPath = path;

		try
    	{
	    	// Encrypts the cached object with the same key and IV as the save files, so the bytes
	    	// match a .bytes file; null when the key isn't cached or anything throws.
	    	if(fileCache.ContainsKey(tempPath))
	    	{
	    		(fileCache[tempPath] as DCFileData).writeTime = DateTime.Now;
	    		DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
				using (MemoryStream memoryStream = new MemoryStream())
				{
					using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoProvider.CreateEncryptor(Encoding.ASCII.GetBytes("f4%~3^n#"), Encoding.ASCII.GetBytes("g&n%3c6z")), CryptoStreamMode.Write))
					{

						BinaryFormatter bf = new BinaryFormatter();
						bf.Serialize(cryptoStream,fileCache[tempPath] as DCFileData);
						// FlushFinalBlock writes the padded last block before ToArray reads the
						// buffer; without it the output would be cut short.
						cryptoStream.FlushFinalBlock();

						return memoryStream.ToArray();
					}
				}
	    	}
    	}
    	catch
    	{}
    	return null;
	}


	public static DCFileData GetDCFileData(string path)
	{
    	string tempPath = null;
    	if(!string.IsNullOrEmpty(userID))//다른 유저 관리시 id 처리
    		tempPath = userID+path;
    	else
    		tempPath = path;

   		// Looks only in the cache; Hashtable gives null for a missing key, so a path never loaded
   		// returns null.
   		return fileCache[tempPath] as DCFileData;
	}


	//스트링을 오브젝트로 바꾸기 (C2S&S2C)
	public static T StringToObject<T>(string str)
    {
        // Input must be Base64 text of unencrypted BinaryFormatter output; the cast to T throws if
        // the stored object has another type.
        byte[] byteData = System.Convert.FromBase64String(str);
        using (MemoryStream memoryStream = new MemoryStream(byteData))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new DCSerializationBinder();
            return (T)formatter.Deserialize(memoryStream);
        }
    }

	//바이트 어레이를 오브젝트로 변환
	public static T ByteArrayToObject<T>(byte[] bytes)
    {
        // Reads plain bytes such as ToByteArray's, not the encrypted output of ObjectToByteArray.
        using (MemoryStream memoryStream = new MemoryStream(bytes))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new DCSerializationBinder();
            return (T)formatter.Deserialize(memoryStream);
        }
    }

    //데이터를 바이너리로 컨버트
    public static byte[] ToByteArray<T>(T data)
    {
        using (MemoryStream memoryStream = new MemoryStream())
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(memoryStream, data);
            return memoryStream.ToArray();
        }
    }

    //바이너리 복호화 후 역직렬화, 사용 안함
     public static void FromString(byte[] input)
    {
		DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
		
        using (Stream memoryStream = new MemoryStream(input))
        {
		
        	using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoProvider.CreateDecryptor(Encoding.UTF8.GetBytes("f4%~3^n#"), Encoding.UTF8.GetBytes("g&n%3c6z")),CryptoStreamMode.Read))
        	{
	            BinaryFormatter bf = new BinaryFormatter();
	            bf.Binder = new DCSerializationBinder();
	            bf.Deserialize(cryptoStream);
	            return;
	        }
        }
    }

    //버전 업데이트
    public static void versionUpdate(string path)
    {
    	// Merges the bundled copy into the cached local one only when the bundled Version is
    	// higher: local 1.0.0 against bundled 1.2.0 merges, 1.2.0 against 1.2.0 doesn't. Only the
    	// cached object changes; nothing is saved here.
    	DCFileData localData = null;
    	DCFileData originalData = null;
		localData = getFileData(path);
		originalData = DecryptAndDeserializeFromTextAsset<DCFileData>("data/" + path);
    	if(localData == null || originalData == null)
    		return;

    	if(localData.version >= originalData.version)
    		return;

		try
		{
			// Exceptions from the merge are swallowed, leaving the local data as far as the merge
			// got.
			localData.versionControl(originalData);
		}
		catch
		{}
    }


	//퍼시스턴스 데이터 저장하기
	public static void EncryptAndSerialize<T>(string filename, T obj)
	{ 
		DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
		// FileMode.Create replaces an existing file; disposing the CryptoStream writes the final
		// padded block.
		using (var fileStream = File.Open(filename, FileMode.Create))
		{
			using (CryptoStream cryptoStream = new CryptoStream(fileStream, cryptoProvider.CreateEncryptor(Encoding.ASCII.GetBytes("f4%~3^n#"), Encoding.ASCII.GetBytes("g&n%3c6z")), CryptoStreamMode.Write))
			{

				BinaryFormatter bf = new BinaryFormatter();
				bf.Serialize(cryptoStream, obj);
			}
		}
	}

	//퍼시스턴스 데이터 불러오기
	public static T DecryptAndDeserialize<T>(string filename)
	{
		DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
		// FileMode.Open throws when the file is missing, which getFileData relies on to fall back
		// to the bundled asset.
		using (var fileStream = File.Open(filename, FileMode.Open)) 
		{
			using (CryptoStream cryptoStream = new CryptoStream(fileStream, cryptoProvider.CreateDecryptor(Encoding.ASCII.GetBytes("f4%~3^n#"), Encoding.ASCII.GetBytes("g&n%3c6z")), CryptoStreamMode.Read))
            {
				BinaryFormatter bf = new BinaryFormatter();
				return (T)bf.Deserialize(cryptoStream);
			}
		}
	}

	//TextAsset으로 파일 땡겨오기 가장 최신 데이터가 저장된 곳
    public static T DecryptAndDeserializeFromTextAsset<T>(string filename)
    {
        DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();

        // Resources.Load gives null for a missing asset and reading its bytes then throws;
        // getFileData, getInnerFileData and LoadOriginalData catch that and return null.
        TextAsset asset = Resources.Load(filename, typeof(TextAsset)) as TextAsset;
        using (Stream memoryStream = new MemoryStream(asset.bytes))
        {
            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoProvider.CreateDecryptor(Encoding.UTF8.GetBytes("f4%~3^n#"), Encoding.UTF8.GetBytes("g&n%3c6z")), CryptoStreamMode.Read))
            {
                BinaryFormatter bf = new BinaryFormatter();
                return (T)bf.Deserialize(cryptoStream);
            }
        }
    }
}
