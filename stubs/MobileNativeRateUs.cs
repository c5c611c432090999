// Stand-in for the native rate-us dialog plug-in (MobileNativeRateUs, MNDialogResult): Start prints the
// dialog, which stays open until the host answers it, as the device's would; rating opens the app's address.
using System;
using UnityEngine;

public enum MNDialogResult { RATED, REMIND, DECLINED }

public class MobileNativeRateUs
{
	/// <summary>
	/// The dialog on screen, for the host to answer.
	/// </summary>
	public static MobileNativeRateUs open;

	readonly string title, message;
	string appUrl;

	public event Action<MNDialogResult> OnComplete;

	public MobileNativeRateUs( string title, string message )
	{
		this.title = title;
		this.message = message;
	}

	public void SetAndroidAppUrl( string url ) => appUrl = url;

	public void Start()
	{
		open = this;
		Console.WriteLine( title + " " + message + " [1] Rate [2] Later [3] No" );
	}

	public void Answer( MNDialogResult result )
	{
		open = null;
		if( result == MNDialogResult.RATED )
			Application.OpenURL( appUrl );
		OnComplete?.Invoke( result );
	}
}
