/*
 * Walks a tree of hashtables and lists by a '>'-separated path, where a key whose value is a list
 * makes the next segment an integer index into it; the typed getters return null when the result
 * is of another type.
 */
using System;
using System.Collections;
using  UnityEngine;


public class XMLNode : Hashtable
{
    public XMLNodeList GetNodeList(string path)
    {
        return this.GetObject(path) as XMLNodeList;
    }
   
    public XMLNode GetNode(string path)
    {
        return this.GetObject(path) as XMLNode;
    }

    public string GetValue(string path)
    {
        return this.GetObject(path) as string;
    }

    private object GetObject(string path)
    {
        string[] chips = path.Split('>');
        XMLNode node = this;
        XMLNodeList tnodeList = null;
        bool bList = false;

        for(int i=0; i<chips.Length; i++)
        {
            if (bList)
            {
                // For "items>2>name", "items" yields a list, "2" picks its third node, and "name"
                // returns that node's value; a non-numeric index makes int.Parse throw.
                node = (XMLNode)tnodeList[int.Parse(chips[i])];
                
                bList = false;
                continue;
            }
            object temp = node[chips[i]];
            if (temp is ArrayList)
            {
                tnodeList = (XMLNodeList)temp;
                bList = true;
            }
            else
            {
                return temp;
            }

        }
        if (bList)
        {
            return tnodeList;
        }
        return node;
    }
}
