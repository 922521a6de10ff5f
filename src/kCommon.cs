/*
 * Static helpers that parse comma-separated text into positions, sizes, frames and colors, build
 * screen rectangles and darkened textures, keep score and gem counts in PlayerPrefs, and format
 * values for display. Parsing fails with an exception on malformed input, except that convertFrame
 * returns an empty Rect when it does not get four fields.
 */
using System;
using UnityEngine;

using System.Text;

class kCommon{
	/// <summary>
	/// Amount createHighlight subtracts from each color channel, fifty steps on a 0 to 255 scale.
	/// </summary>
	private static  float offsetColor = 50f/255f;
	
	public static Vector2 convertPosition( string strPos){
		return convertPosition(strPos,1.0f);
	}
	public static Vector2 convertPosition( string strPos, float scale){
		string[] data = strPos.Split(',');
		if(data.Length!=2){
			throw new System.ArgumentException("String input must be \"**,**\"");
		}
		// Parses with the current culture, unlike kSupport, and scales both values, e.g. "3,4" at
		// scale 2 gives (6, 8).
		return new Vector2(){	x = float.Parse(data[0])*scale,
								y = float.Parse(data[1])*scale
		};
	}
	
	public static kSize convertSize(string strSize){
		return convertSize(strSize,1.0f);
	}
	public static kSize convertSize(string strSize,float scale){
		string[] data = strSize.Split(',');
		
		if(data.Length!=2){
			throw new System.ArgumentException("String input must be \"**,**\"");
		}
		
		kSize res = new kSize();
		// A "*" first field means full screen for both dimensions, and the second field is not
		// parsed.
		if(data[0]=="*"){
			res.width = Screen.width;
			res.height = Screen.height;
		}else{
			res.width = float.Parse(data[0])*scale;
            res.height = float.Parse(data[1])*scale;
		}
		
		return res;
	}
	
	public static Rect convertFrame(string rect){
		return convertFrame(rect,1.0f,Vector2.zero);
	}
	public static Rect convertFrame(string rect,float scale, Vector2 offset){
		string[] data = rect.Split(',');
		Rect res = new Rect();
		
		if(data.Length==4){
			res.x = float.Parse(data[0])*scale+offset.x;
			res.y = float.Parse(data[1])*scale+offset.y;
			// A "*" uses the screen dimension unscaled, while x and y are scaled and then shifted
			// by offset.
			if(data[2] == "*"){
				res.width = Screen.width;
			}else{
				res.width = float.Parse(data[2])*scale;
			}
			if(data[3] == "*"){
				res.height = Screen.height;
			}else{
				res.height = float.Parse(data[3])*scale;
			}
		}
		return res;
	}
	
	public static Rect fullScreen(Vector2 offset){
		// Grows the screen by twice each offset's size, e.g. offset (-10, -5) on 800x600 gives an
		// 820x610 rect at (-10, -5).
		return new Rect(){
			x=offset.x,
			y=offset.y,
			width = Screen.width+Mathf.Abs(offset.x*2),
			height = Screen.height+Mathf.Abs(offset.y*2),
			};
	}
	
	public static Texture2D createHighlight(Texture2D input){
		// Darkens a copy so the input stays untouched; every mip level is rewritten, then uploaded
		// once by Apply.
		Texture2D output = (Texture2D)GameObject.Instantiate(input);
		for(int i = 0 ; i < input.mipmapCount; i++){
			Color[] col = output.GetPixels(i);
			int length = col.Length;
			for(int w = 0; w < length; w ++){
				col[w].r -= offsetColor;
				col[w].b -= offsetColor;
				col[w].g -= offsetColor;
			}
			output.SetPixels(col,i);
		}
		output.Apply();
		return output;
	}
	public static Color convertColor(string data){
		string[] listData = data.Split(',');
		Color col = new Color(float.Parse(listData[0]),float.Parse(listData[1]),float.Parse(listData[2]),float.Parse(listData[3]));
		return col;
	}
	public static int getScore(){
		return PlayerPrefs.GetInt("kScore");	
	}
	
	public static void saveScore(int score){
		PlayerPrefs.SetInt("kScore",score);	
	}
	
	public static int getBestScore(){
		return PlayerPrefs.GetInt("kBestScore");	
	}
	
	public static void saveBestScore(int score){
		// Writes only when the new score beats the stored best; a missing key reads as zero.
		if(PlayerPrefs.GetInt("kBestScore") < score){
			PlayerPrefs.SetInt("kBestScore",score);
		}	
	}
	
	public static int getGem(){
		return PlayerPrefs.GetInt("kGem");
	}
	
	public static void addGem(int nGem){
		int oldGem = PlayerPrefs.GetInt("kGem");
		oldGem+=nGem;
		PlayerPrefs.SetInt("kGem", oldGem);
	}

    public static Vector3 convertGUIPosition(float x, float y)
    {
        float width = Screen.width;
        float height = Screen.height;

        Vector3 temp = Vector3.zero;
        // Maps pixels with a top-left origin to viewport fractions with a bottom-left origin, e.g.
        // (960, 270) on 1920x1080 gives (0.5, 0.75).
        temp.x = x / width;
        temp.y = 1f-(y / height);
        return temp;
    }
    public static string DecodeFromUtf8(string str)
    {
        int length = str.Length;
        byte[] utf8 = new byte[length];
        for (int i = 0; i < length; i++)
        {
            // Each character is cast to one byte, keeping its low eight bits, before the bytes are
            // decoded as UTF-8.
            utf8[i] = (byte)str[i];
        }
        return Encoding.UTF8.GetString(utf8, 0, length);
    }
    public static String ConvertIntToTime(int seconds)
    {
        String hour = String.Empty, minute = String.Empty, second = String.Empty;
        // Splits into hours, minutes and seconds, zero-padding values below ten, e.g. 3725 gives
        // 01:02:05.
        int tempHour = seconds / 3600;
        if (tempHour < 10)
            hour = "0" + tempHour;
        else
            hour = tempHour.ToString();
        seconds = seconds - tempHour * 3600;
        int tempMinute = seconds / 60;
        if (tempMinute < 10)
            minute = "0" + tempMinute;
        else
            minute = tempMinute.ToString();
        seconds = seconds - tempMinute * 60;
        int tempSecond = seconds;
        if (tempSecond < 10)
            second = "0" + tempSecond;
        else
            second = tempSecond.ToString();
        return hour + ":" + minute + ":" + second;
    }
}
