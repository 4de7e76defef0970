using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class DialogRoleInfo
{
	public int roleID;
	public string name;
	public Sprite photoImg;
	public Queue<SentenceItem> content = new Queue<SentenceItem>();
	public int posFlag;
	
	public DialogRoleInfo(int rID, string rName, Sprite rPhotoImg, string allSentenceItem)
	{
		this.roleID = rID;
		this.name = rName;
		this.photoImg = rPhotoImg;
		// Sentences are separated by '|'. An empty string still gives one empty sentence, and
		// "a||b" gives an empty one in between.
		string[] ss = allSentenceItem.Split('|');
		for (int i = 0; i < ss.Length; i++)
		{
			SentenceItem item = new SentenceItem();
			item.sid = rID;
			item.name = rName;
			item.photoImg = rPhotoImg;
			item.Sentence = ss[i];
			content.Enqueue(item);
		}
	}
	
	public bool isEmpty
	{
		get {
			if (content.Count == 0)
			{
				return true;
			}
			return false;
		}
	}
	
	public SentenceItem DeQueueContent()
	{
		// Throws on an empty queue, so callers check isEmpty first. The sentence takes the role's
		// posFlag as it is when the sentence is taken.
		SentenceItem item = content.Dequeue();
		item.posFlag = posFlag;
		return item;
	}
}
