/*
 * Wraps a saved payload with its name, version, merge rule and read/write stamps, and merges a
 * newer copy into itself. versionControl checks that both payloads exist and share a runtime type,
 * then applies the incoming copy's rule: overwrite swaps the payload, append adds missing keys,
 * update also drops keys the new copy lacks. Only Hashtable and Dictionary<string,Hashtable>
 * payloads merge key by key; other types change only under overwrite. The object then adopts the
 * incoming version.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class DCFileData
{
	public Version version;//버전 데이터들이 다 보통은 0 업데이트되어야하는것을 표시
    public string fileName;

    public DCFileVersionControlType versionControlType;
    public DateTime readTime;
    public DateTime writeTime;
    public object fileBody;//저장해서 쓸 데이터들

    //부가설정하는 것
    public DCFileData()
    {
    }

    /// <summary>
    /// Constructors without a Version start at 0.0.0, those without a control type use noControl,
    /// and fileBody stays null unless passed.
    /// </summary>
    public DCFileData(Version ver, string name)
    {
    	version = ver;
    	fileName = name;
    	versionControlType = DCFileVersionControlType.noControl;
    }

    public DCFileData(string name)
    {
    	version = new Version(0,0,0);
    	fileName = name;
    	versionControlType = DCFileVersionControlType.noControl;
    }

    public DCFileData(Version ver, string name, DCFileVersionControlType cType)
    {
    	version = ver;
    	fileName = name;
    	versionControlType = cType;
    }

    public DCFileData(string name, DCFileVersionControlType cType)
    {
    	version = new Version(0,0,0);
    	fileName = name;
    	versionControlType = cType;
    }

    public DCFileData(string name, object body)
    {
    	version = new Version(0,0,0);
    	fileName = name;
    	versionControlType = DCFileVersionControlType.noControl;
    	fileBody = body;
    }

    public DCFileData(Version ver, string name, DCFileVersionControlType cType, object body)
    {
    	version = ver;
    	fileName = name;
    	versionControlType = cType;
    	fileBody = body;
    }

    public DCFileData(string name, DCFileVersionControlType cType, object body)
    {
    	version = new Version(0,0,0);
    	fileName = name;
    	versionControlType = cType;
    	fileBody = body;
    }

	//데이터 받아오기
	public object FileBody
	{
		get
		{
			return fileBody;
		}
		set
		{
			fileBody = value;
		}
	}

    /// <summary>
    /// The rule comes from newVersion, not from this object. Every early return, DCDefault and
    /// noControl included, leaves version untouched, so a later comparison still sees this copy as
    /// older.
    /// </summary>
    public virtual void versionControl(DCFileData newVersion)
    {
    	if(newVersion == null)
    		return;

    	if(fileBody == null || newVersion.FileBody == null)
    		return;

    	if(fileBody.GetType() != newVersion.FileBody.GetType())
    		return;

    	switch(newVersion.versionControlType)
    	{
    		case DCFileVersionControlType.DCDefault:
    		case DCFileVersionControlType.noControl:
    		return;

    		//버전컨트롤 overwrite
    		case DCFileVersionControlType.overwrite:
    		versionControlOverwrite(newVersion.fileBody);
    		break;

    		//내껀 유지하고 저쪽껀 추가함, Hashtable과 Dictionary만 append
    		case DCFileVersionControlType.append:
    		versionControlAppend(newVersion.fileBody);
    		break;

    		//없는건 추가, 삭제된 항목은 제거
    		case DCFileVersionControlType.update:
    		versionControlUpdate(newVersion.fileBody);
    		break;
    	}
    	// A control value not listed above also reaches here, taking the new version with the
    	// payload unchanged.
    	version = newVersion.version;

    } 


    private void versionControlOverwrite(object newBody)
    {
    	fileBody = newBody;
    }

    /// <summary>
    /// Types are matched exactly with GetType, so a Hashtable subclass or a dictionary of another
    /// shape is left as is.
    /// </summary>
    private void versionControlAppend(object newBody)
    {
    	if(fileBody.GetType() == typeof(Hashtable))
    	{
    		hashtableVersionAppend(fileBody as Hashtable, newBody as Hashtable);
    	}
    	if(fileBody.GetType() == typeof(Dictionary<string,Hashtable>))
    	{
    		dicHashtableVersionAppend(fileBody as Dictionary<string,Hashtable>, newBody as Dictionary<string,Hashtable>);
    	}
    }

    private void versionControlUpdate(object newBody)
    {
    	if(fileBody.GetType() == typeof(Hashtable))
    	{
    		hashtableVersionUpdate(fileBody as Hashtable, newBody as Hashtable);
    	}
    	if(fileBody.GetType() == typeof(Dictionary<string,Hashtable>))
    	{
    		dicHashtableVersionUpdata(fileBody as Dictionary<string,Hashtable>, newBody as Dictionary<string,Hashtable>);
    	}
    }

   	/// <summary>
   	/// Keeps every old value and adds only absent keys. E.g. old {a:1,b:2}, new {b:9,c:3} gives
   	/// {a:1,b:2,c:3}. Keys are cast to string, so a non-string key throws.
   	/// </summary>
   	private void hashtableVersionAppend(Hashtable oldData, Hashtable newData)
   	{
	   	//없는애만 추가
	   	if(oldData == null || newData == null)
	   		return;

	   	foreach(string key in newData.Keys)
	   	{
	   		if(!oldData.ContainsKey(key))
	   			oldData[key] = newData[key];
	   	}
	}

	/// <summary>
	/// With the same example this gives {b:2,c:3}: c is added, a removed, and b keeps its old
	/// value.
	/// </summary>
	public void hashtableVersionUpdate(Hashtable oldData, Hashtable newData)
   	{
	   	//없으면 추가, 새껀 삭제된 항목들은 제거
   		List<string> needToRemove = new List<string>();
	   	if(oldData == null || newData == null)
	   		return;

	   	foreach(string key in newData.Keys)
	   	{
	   		if(!oldData.ContainsKey(key))
	   			oldData[key] = newData[key];
	   	}
	   	// Removals are gathered first because changing a Hashtable while enumerating its keys
	   	// throws.
	   	foreach(string key in oldData.Keys)
		{
	   		if(!newData.ContainsKey(key))
	   			needToRemove.Add(key);
	   	}
	   	foreach(string key in needToRemove)
		{
	   			oldData.Remove(key);
	   	}
	   	needToRemove.Clear();
	}



    /// <summary>
    /// New outer keys take newData's Hashtable instance itself, so both dictionaries then share it;
    /// shared keys merge their inner tables by append.
    /// </summary>
    private void dicHashtableVersionAppend(Dictionary<string,Hashtable> oldData, Dictionary<string,Hashtable> newData)
    {
    	//키값의 해시테이블에 어펜드 시킴
    	foreach(string key in newData.Keys)
    	{
    		if(oldData.ContainsKey(key))
    		hashtableVersionAppend(oldData[key], newData[key]);
    		else
    		oldData[key] = newData[key];
    	}
    }

    /// <summary>
    /// Append runs first so missing outer keys exist; then outer keys absent from newData are
    /// dropped and the rest get their inner keys updated.
    /// </summary>
    private void dicHashtableVersionUpdata(Dictionary<string,Hashtable> oldData, Dictionary<string,Hashtable> newData)
    {
    	dicHashtableVersionAppend(oldData, newData);
    	List<string> deleteKey = new List<string>();

    	foreach(string key in oldData.Keys)
    	{
    		if(!newData.ContainsKey(key))
    		deleteKey.Add(key);

    		else
    		hashtableVersionUpdate(oldData[key], newData[key]);
    	}
    	foreach(string key in deleteKey)
    	{
    		oldData.Remove(key);
    	}
    }
} 
