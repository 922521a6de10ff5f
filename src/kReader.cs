/*
 * Feeds the XML parser characters one at a time from a text asset loaded from Resources.
 */
using System.IO;
using Mono.Xml;
using UnityEngine;

public class kReader: IReader 
{
    private BinaryReader reader;
	
	public kReader(string filename) 
	{
		TextAsset text = (TextAsset)Resources.Load(filename);//register filename without extension
        Stream stream = new MemoryStream(text.bytes);
 		reader = new BinaryReader(stream);
	}
	
	public int Read()
	{
		return reader.Read();
	}	
}
