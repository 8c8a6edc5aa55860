/*
 * Bit-flag enum of sharing targets; each member is a distinct power of two, so values combine with
 * bitwise OR.
 */
using UnityEngine;



// ReSharper disable once InconsistentNaming
[System.Flags]
public enum DiffusionPlatform
{
	Custom = 1,
	Facebook = 2,
	Twitter = 4,
	Weibo = 8,
	Message = 16,
	Mail = 32,
	Print = 64,
	Copy = 128,
	AssignToContact = 256,
	SaveToCameraRoll = 512,
	ReadingList = 1024,
	Flickr = 2048,
	Vimeo = 4096,
	TencentWeibo = 8192,
	AirDrop = 16384
}
