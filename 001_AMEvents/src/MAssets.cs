/*
 * Loads textures from Resources by path once and caches them; a failed load caches null too.
 */
using System.Collections.Generic;
using UnityEngine;

public class MAssets {

	static Dictionary<string, Texture2D> textures;
	
	public static Texture2D getTexture(string key) {
		if(textures == null) textures = new Dictionary<string, Texture2D>();
		if(!textures.ContainsKey(key)) textures.Add(key, (Texture2D)Resources.Load(key));
		return textures[key];
	}
	
}
