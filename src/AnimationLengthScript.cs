/*
 * Returns fixed play lengths, in seconds, for named animations. The lengths come from a table that
 * the constructor builds once and that is only read afterwards.
 */
using UnityEngine;
using System;
using System.IO.Compression;
using System.Xml.Schema;
using System.Collections.Generic;

//temporary for lip syncing
//may not be temporary
public class AnimationLengthScript : MonoBehaviour 
{
    private Dictionary<string, float> cache;
    
    public AnimationLengthScript () {
        // Each value is a frame count divided by a frame rate. For example, startwalk is 6 frames
        // at 27 fps, about 0.222 s. Add throws on a repeated key, so each name may appear only
        // once, and it must be lowercase to be found.
        var dict = new Dictionary<string, float>();
        dict.Add("interact",1.0f);
        dict.Add("startwalk",6.0f / 27.0f);
        dict.Add("crate",40.0f / 30.0f);
        dict.Add("crouch",55.0f / 30.0f);
        dict.Add("wash",29.0f / 12.0f);
        dict.Add("jump",5.0f / 6.0f);
        dict.Add("cavdrink",65.0f / 30.0f);
        dict.Add("servedrink",55.0f / 30.0f);
        dict.Add("rackhamgive",45.0f / 30.0f);
        dict.Add("professorgive",25.0f / 20.0f);
        dict.Add("periwiggive",55.0f / 30.0f);
        dict.Add("thumbsup",7.0f / 12.0f);
        dict.Add("checkegg",45.0f / 60.0f);
        dict.Add("groatchambergive",1.5f);
        dict.Add("groatcourthammer",60.0f / 30.0f);
        dict.Add("nellythrow",25.0f / 30.0f);
        dict.Add("eatallbiscuits",35.0f / 20.0f);
        dict.Add("eatabiscuit",13.0f / 12.0f);
        dict.Add("whiskeycatch",29.0f / 12.0f);
        dict.Add("mellyamputation",11.0f/6.0f);
        cache = dict;
    }
    
    public float GetLengthOfAnimation(string theName)
    {
        if (string.IsNullOrEmpty(theName))
            return 0.01f;
            
        // Trimming and lowercasing lets " Jump " match "jump" and return 5/6, about 0.833 s. Null,
        // empty and unknown names all get 0.01 s rather than zero.
        string normalized = theName.Trim().ToLower();
        
        if (cache.ContainsKey(normalized))
            return cache[normalized];
        
        return 0.01f;
    }

    public float GetFramerateOfClip (string theName) {
        return 0.0f;
	}

	public void SetFrameRateOfAnimationClipType(string theName,float fr){
    }
}
