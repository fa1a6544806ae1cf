/*
 * Serializable records of texture paths with their aspect ratios, held in a ScriptableObject
 * asset. Add creates the list the first time it is needed, so it also works when the asset has no
 * list yet.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TextureInfo {
  [SerializeField] protected string path;
  [SerializeField] protected float aspectRatio;

  public string Path {
    get {
      return path;
    }
  }

  public float AspectRatio {
    get {
      return aspectRatio;
    }
  }

  public TextureInfo(string path, float aspectRatio) {
    this.path = path;
    this.aspectRatio = aspectRatio;
  }
}

public class TexturePack : ScriptableObject {
  [SerializeField] protected List<TextureInfo> files;

  public List<TextureInfo> Files {
    get {
      return files;
    }
  }

  public void Add(TextureInfo info) {
    if (files == null) {
      files = new List<TextureInfo>();
    }
    files.Add(info);
  }
}
