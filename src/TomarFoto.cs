/*
 * Runs a live camera preview on a plane and turns a snapshot into a square, rotated PNG stored in
 * the static Foto holder. Start picks the first named device, and BotonCambiarCamara cycles
 * through the devices. BotonTomarFoto copies a frame and starts a chain of coroutines, each
 * waiting one frame. The chain crops the centre square, rotates it by -90 degrees, writes the
 * bytes and size into Foto and returns to the previous scene. CropTexture and RotateTexture are
 * static and return their input texture when they throw.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using TacoApp.Dominio;

public class TomarFoto : MonoBehaviour {
	
	public Image imagen;
	/// <summary>
	/// Index into camaras of the device in use; Change advances it and wraps back to 0.
	/// </summary>
	private int indexCamara;
	private WebCamTexture camara;
	private WebCamDevice[] camaras;
	private Texture2D textura;
	private string camaraActiva = string.Empty;
	public GameObject planoFoto;
	Vector3 normal;
	Vector3 rotar;

	// Use this for initialization
	void Start () {
		normal = new Vector3 (0, -90, 90);
		rotar = new Vector3 (0, 90, -90);
		camaras = WebCamTexture.devices;

		// Stops at the first device with a non-empty name, and indexCamara keeps that index for
		// later switching.
		for (int i = 0; i < camaras.Length; i++) {
			indexCamara = i;

			if (camaras[i].name != string.Empty){
				camaraActiva = camaras[i].name;
				break;
			}
		}

		if (camaraActiva != string.Empty){
			camara = new WebCamTexture(camaraActiva);
		}
		
		// With no usable device there is nothing to preview, so the previous scene is loaded.
		if(camara != null){
			planoFoto.renderer.material.mainTexture = camara;
			camara.Play();
		} else {
			AdministradorEscenas.CargarEscenaAtras();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			BotonAtras();
		}

	}

	/// <summary>
	/// Copies the pixels inside cropRect into a new RGBA32 texture. The rectangle is clamped to the
	/// source first: x into [0, width], then width to what remains right of x, and the same for y
	/// and height. Coordinates are truncated to int. A rectangle that ends up empty returns null,
	/// and any exception returns originalTexture unchanged.
	/// </summary>
	public static Texture2D CropTexture(Texture2D originalTexture, Rect cropRect) {
		try {
			cropRect.x = Mathf.Clamp(cropRect.x, 0, originalTexture.width);
			cropRect.width = Mathf.Clamp(cropRect.width, 0, originalTexture.width - cropRect.x);
			cropRect.y = Mathf.Clamp(cropRect.y, 0, originalTexture.height);
			cropRect.height = Mathf.Clamp(cropRect.height, 0, originalTexture.height - cropRect.y);
			
			if(cropRect.height <= 0 || cropRect.width <= 0) {
				return null;
			}
			 
			Texture2D newTexture = new Texture2D((int)cropRect.width, (int)cropRect.height, TextureFormat.RGBA32, false);
			Color[] newPixels = originalTexture.GetPixels((int)cropRect.x, (int)cropRect.y, (int)cropRect.width, (int)cropRect.height, 0);
			newTexture.SetPixels(newPixels);
			newTexture.Apply();
			
			return newTexture;
		}
		catch (System.Exception) {
			// Return original texture if crop fails
			return originalTexture;
		}
	}
	
	/// <summary>
	/// Rotates a texture by degrees about its centre into a new RGBA32 texture sized to hold the
	/// whole result. Multiples of 90 take an exact pixel-permutation path. Other angles forward-map
	/// each source pixel and blend it into its four neighbouring cells.
	/// </summary>
	public static Texture2D RotateTexture(Texture2D originalTexture, float degrees) {
		try {
			float rotRadians = degrees * Mathf.Deg2Rad;
			
			// Figure out new size
			float cosVal = Mathf.Cos(rotRadians);
			// sinVal and sinValAbs have opposite signs. With the cosines they form the rotation
			// rows (cos, -sin) and (sin, cos) used by both branches.
			float sinVal = -Mathf.Sin(rotRadians);
			float sinValAbs = Mathf.Sin(rotRadians);
			float cosValAbs = Mathf.Cos(rotRadians);
			
			float rotOriginX = originalTexture.width / 2.0f;
			float rotOriginY = originalTexture.height / 2.0f;
			
			int newWidth = 0;
			int newHeight = 0;
			
			Texture2D result;
			Color[] originalPixels = originalTexture.GetPixels();
			Color[] rotPixels;
			
			// Example for -90 on a 640x480 texture: cos is 0, sinVal is 1 and sinValAbs is -1.
			// That gives x1=0, y1=1, x2=-1, y2=0, so newWidth is 480 and newHeight is 640.
			if(Mathf.RoundToInt(degrees) % 90 == 0){
				int x1 = Mathf.RoundToInt(cosVal);
				int y1 = Mathf.RoundToInt(sinVal);
				int x2 = Mathf.RoundToInt(sinValAbs);
				int y2 = Mathf.RoundToInt(cosValAbs);
				newWidth = Mathf.Abs((x1 * originalTexture.width) + (y1 * originalTexture.height));
				newHeight = Mathf.Abs((x2 * originalTexture.width) + (y2 * originalTexture.height));
				
				result = new Texture2D(newWidth, newHeight, TextureFormat.RGBA32, false);
				rotPixels = result.GetPixels();
				
				
				for (int yOriginal = 0; yOriginal < originalTexture.height; ++yOriginal) {
					for (int xOriginal = 0; xOriginal < originalTexture.width; ++xOriginal) {

						
						int xResult = (x1 * xOriginal) + (y1 * yOriginal);
						int yResult = (x2 * xOriginal) + (y2 * yOriginal);
						
						// A negative row sum means the mapped coordinate runs negative, so it is
						// shifted by the size minus one. In the -90 example yResult = -xOriginal
						// gets result.height-1 added, so source column 0 lands on row 639 and
						// column 639 on row 0.
						if(y1 + x1 < 0){
							xResult += result.width - 1;
						}
						
						if(x2 + y2 < 0){
							yResult += result.height - 1;
						}
						
						rotPixels[(yResult * result.width) + xResult] = originalPixels[((yOriginal * originalTexture.width) + xOriginal)];
					}
				}
					
			} else {
				// For other angles, the half-extents of the result are the largest absolute
				// rotated offsets of the four corners (±width/2, ±height/2) from the centre.
				// Doubling them gives the bounding size.
				float xMin = 0.0f;
				float yMin = 0.0f;
				
				float tmpX = originalTexture.width - rotOriginX;
				float tmpY = originalTexture.height - rotOriginY;
				
				xMin = Mathf.Max(xMin, Mathf.Abs(cosVal*tmpX + sinVal*tmpY));
				yMin = Mathf.Max(yMin, Mathf.Abs(sinValAbs*tmpX + cosValAbs*tmpY));
				
				tmpX = rotOriginX - originalTexture.width;
				tmpY = originalTexture.height - rotOriginY;
				
				xMin = Mathf.Max(xMin, Mathf.Abs(cosVal*tmpX + sinVal*tmpY));
				yMin = Mathf.Max(yMin, Mathf.Abs(sinValAbs*tmpX + cosValAbs*tmpY));
				
				tmpX = originalTexture.width - rotOriginX;
				tmpY = rotOriginY - originalTexture.height;
				
				xMin = Mathf.Max(xMin, Mathf.Abs(cosVal*tmpX + sinVal*tmpY));
				yMin = Mathf.Max(yMin, Mathf.Abs(sinValAbs*tmpX + cosValAbs*tmpY));
				
				tmpX = rotOriginX - originalTexture.width;
				tmpY = rotOriginY - originalTexture.height;
				
				xMin = Mathf.Max(xMin, Mathf.Abs(cosVal*tmpX + sinVal*tmpY));
				yMin = Mathf.Max(yMin, Mathf.Abs(sinValAbs*tmpX + cosValAbs*tmpY));

				newWidth = Mathf.RoundToInt(xMin * 2);
				newHeight = Mathf.RoundToInt(yMin * 2);
				
				result = new Texture2D(newWidth, newHeight, TextureFormat.RGBA32, false);
				rotPixels = result.GetPixels();
				
				// Five floats per result pixel: the weighted r, g, b and a sums and the total
				// weight. They are filled by splatting and then divided out.
				float[] colorStats = new float[result.height * result.width * 5];
				
				for (int yOriginal = 0; yOriginal < originalTexture.height; ++yOriginal) {
					for (int xOriginal = 0; xOriginal < originalTexture.width; ++xOriginal) {
						Color pixOr = originalPixels[yOriginal * originalTexture.width + xOriginal];
						float relX = (xOriginal - rotOriginX);
						float relY = (yOriginal - rotOriginY);
						
						// Rotate about the center
						float rotX = cosVal*relX + sinVal*relY + result.width / 2.0f;
						float rotY = sinValAbs*relX + cosValAbs*relY + result.height / 2.0f;
						
						int yResultFloor = Mathf.FloorToInt(rotY);
						int yResultCeil = Mathf.CeilToInt(rotY);
						
						int xResultFloor = Mathf.FloorToInt(rotX);
						int xResultCeil = Mathf.CeilToInt(rotX);
						
						// Only pixels whose four neighbouring cells all fall inside the result are
						// splatted. The weights are bilinear: a pixel at rotX 10.25 gives column
						// 10 an x weight of 0.75 and column 11 an x weight of 0.25. When rotX or
						// rotY is a whole number, floor equals ceil and the contributions land on
						// the same cell.
						if(yResultFloor >= 0 && yResultCeil < newHeight && xResultFloor >= 0 && xResultCeil < newWidth) {
							// Bottom Left
							float currLoc = (1f - (rotX - xResultFloor)) * (1f - (rotY - yResultFloor));
							int pos = (yResultFloor * result.width + xResultFloor) * 5;
							colorStats[pos+0] += pixOr.r * currLoc;
							colorStats[pos+1] += pixOr.g * currLoc;
							colorStats[pos+2] += pixOr.b * currLoc;
							colorStats[pos+3] += pixOr.a * currLoc;
							colorStats[pos+4] += currLoc;
							
							// Top Left
							currLoc = (1f - (rotX - xResultFloor)) * (1f - (yResultCeil - rotY));
							pos = (yResultCeil * result.width + xResultFloor) * 5;
							colorStats[pos+0] += pixOr.r * currLoc;
							colorStats[pos+1] += pixOr.g * currLoc;
							colorStats[pos+2] += pixOr.b * currLoc;
							colorStats[pos+3] += pixOr.a * currLoc;
							colorStats[pos+4] += currLoc;
							
							// Bottom right
							currLoc = (1f - (xResultCeil - rotX)) * (1f - (rotY - yResultFloor));
							pos = (yResultFloor * result.width + xResultCeil) * 5;
							colorStats[pos+0] += pixOr.r * currLoc;
							colorStats[pos+1] += pixOr.g * currLoc;
							colorStats[pos+2] += pixOr.b * currLoc;
							colorStats[pos+3] += pixOr.a * currLoc;
							colorStats[pos+4] += currLoc;
							
							// Top Right
							currLoc = (1f - (xResultCeil - rotX)) * (1f - (yResultCeil - rotY));
							pos = (yResultCeil * result.width + xResultCeil) * 5;
							colorStats[pos+0] += pixOr.r * currLoc;
							colorStats[pos+1] += pixOr.g * currLoc;
							colorStats[pos+2] += pixOr.b * currLoc;
							colorStats[pos+3] += pixOr.a * currLoc;
							colorStats[pos+4] += currLoc;
						}
					}
				}
				
				for(int i = 0; i < rotPixels.Length; i++) {
					int pos = i*5;
					float div = colorStats[pos+4];
					
					// Cells that no source pixel reached have zero weight; dividing by 1 leaves
					// all four channels at zero.
					if(div <= 0)
						div = 1;
					
					rotPixels[i].r = colorStats[pos+0] / div;
					rotPixels[i].g = colorStats[pos+1] / div;
					rotPixels[i].b = colorStats[pos+2] / div;
					rotPixels[i].a = colorStats[pos+3] / div;
				}
			}

			result.SetPixels(rotPixels, 0);
			result.Apply();

			return result;
		} catch (System.Exception) {
			// Return original texture if rotation fails
			return originalTexture;
		}
	}

	// METODOS 
	public void BotonAtras(){
		// Stops the preview before leaving, and marks the map object, if one exists, to survive
		// the scene load.
		camara.Stop();
		if(DatosTacoApp.mapa != null){
			DontDestroyOnLoad(DatosTacoApp.mapa);
		}
		AdministradorEscenas.CargarEscenaAtras();
	}

	public void BotonCambiarCamara(){
		StartCoroutine(Change());
	}

	IEnumerator Change(){

		yield return null;
		// With a single device there is nothing to switch to. The old texture is stopped before a
		// new one is created for the next device, and the plane's material is pointed at it.
		if(camaras.Length > 1){
			
			indexCamara ++;
			
			if(indexCamara > camaras.Length-1){
				indexCamara = 0;
			}
			
			camaraActiva = camaras[indexCamara].name;
			
			camara.Stop();
			camara = new WebCamTexture(camaraActiva);
			planoFoto.renderer.material.mainTexture = camara;
			camara.Play();
		}
	}

	public void BotonTomarFoto(){
		// Copies the current preview frame into an RGB24 texture, then stops the camera and starts
		// the crop, rotate and store chain.
		textura = new Texture2D(camara.width, camara.height, TextureFormat.RGB24, false);
		textura.SetPixels32(camara.GetPixels32());
		textura.Apply();

		camara.Stop();
		StartCoroutine(ProcesarRecortarTextura());
	}

	public void BotonBorrarFoto(){
		// Restarts the preview only if a capture stopped it, and clears any stored photo.
		if(!camara.isPlaying)
			camara.Play();
		Foto.Reset ();
	}

	IEnumerator ProcesarRecortarTextura(){

		yield return null;

		// Builds a centre square whose side is 0.76 of the mean of width and height. For 640x480
		// the mean is 560 and the half-side 212.8, giving the rectangle (107.2, 27.2, 425.6,
		// 425.6). CropTexture truncates that to a 425x425 square starting at (107, 27).
		float centroX = textura.width * 0.5f;
		float centroY = textura.height * 0.5f;

		float incremento = (textura.width + textura.height) * 0.5f;
		incremento = incremento * 0.38f;

		Rect rectangulo = new Rect(centroX - incremento, centroY - incremento, incremento *2, incremento *2);
		
		try{
			textura = CropTexture(textura, rectangulo);
		}catch (System.Exception e) { Debug.Log("Error Crop: "+ e); }

		StartCoroutine(ProcesarRotarTextura());
	}

	IEnumerator ProcesarRotarTextura(){
		
		yield return null;

		try {
			// -90 takes the exact right-angle path in RotateTexture, so a square crop keeps its
			// size.
			textura = RotateTexture(textura, -90);
		}catch (System.Exception e) { Debug.Log("Error Rotate: "+ e); }

		StartCoroutine(CambiarEscena());
	}
	
	IEnumerator CambiarEscena(){
		
		yield return null;

		// Foto receives the PNG bytes and the final size before the previous scene is loaded.
		Foto.bytes = textura.EncodeToPNG();
		Foto.width = textura.width;
		Foto.height = textura.height;

		AdministradorEscenas.CargarEscenaAtras();
	}
}
