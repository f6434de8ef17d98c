/*
 * Shows a banner image. Init takes a Banner, puts its texture on a new material and places the
 * close button at the image's top-right corner. Clicking the banner opens its url and closes the
 * window, and closing destroys both the texture and the material.
 */
using UnityEngine;

public class Window_Banner : WindowBase
{
	public UITexture bannerTexture;
	public UIButton buttonClose;
	
	private Banner banner;
	
	public override EGameWindow GetWindowType()
	{
		return EGameWindow.wnd_banner;
	}
	
	public override void Init( object init_params )
	{
		// Any other parameter leaves the window empty.
		if( init_params != null && init_params is Banner )
		{
			banner = (Banner)init_params;
			
			bannerTexture.material = new Material( Shader.Find( "Unlit/Transparent Colored" ) );
			bannerTexture.material.mainTexture =  banner.texture;
			bannerTexture.MakePixelPerfect ();
			
			Vector2 correctSize = new Vector2( banner.texture.width, banner.texture.height );
			
			Vector3 pos = buttonClose.transform.localPosition;
			// Half the texture size from the centre; a 400x300 image puts the button at (200,150).
			pos.x = correctSize.x*0.5f;
			pos.y = correctSize.y*0.5f;
			
			buttonClose.transform.localPosition = pos;
		}
	}
	
	private void OnBannerClick()
	{
		if( banner != null && !string.IsNullOrEmpty( banner.url ) )
		{
			Application.OpenURL( banner.url );
			hide();
		}
	}

	public override void OnWindowClose()
	{
		// This is the texture the Banner object holds, so that banner cannot be shown again
		// afterwards.
		DestroyImmediate( bannerTexture.material.mainTexture );
		DestroyImmediate( bannerTexture.material );
	}
}
