/*
 * Holds one queued bundle download: its game, kind, source URL, local file path, target cache
 * version and the two objects notified of its progress and result.
 */
using UnityEngine;

public class ObjectAssetsBundleRequest {

	public enum TypeDownload {Course, Game};

	public TypeDownload typeDownload;
	public string urlAssetBundle = string.Empty;
	public string urlLocal;
	public int remoteVersion;
	public ObjectJuego objectJuego;
	public AssetsBundleResult assetsBundleResult;
	public AssetsBundleInterface assetsBundleInterface;
}
