using UnityEngine;

public class ResizeImage : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {
        fitCameraWidth();
    }

    void fitCameraWidth()
    {
        // Exits without scaling when no renderer is attached.
        SpriteRenderer rend = (SpriteRenderer)GetComponent("Renderer");
        if (rend == null) return;
        
        // Point filtering keeps pixels sharp when scaled; the setting applies to the texture
        // asset, so every sprite sharing it is affected.
        rend.sprite.texture.filterMode = FilterMode.Point;
        
        // Calculate the sprite's width in world space.
        double spriteWidth = rend.sprite.bounds.size.x;
        Debug.Log("width: " + spriteWidth);
        
        // Choose a width equal to the width of the camera's visible space.
        double cameraWorldHeight = Camera.main.orthographicSize * 2.0;
        // E.g. orthographicSize 5 on a 1080x1920 screen gives height 10 and width 5.625; a sprite
        // 2.5 wide then scales by 2.25.
        double cameraWorldWidth =  cameraWorldHeight / Screen.height * Screen.width;
        
        // Calculate a uniform scale for the sprite.
        transform.localScale = new Vector2(1.0f,1.0f) * (float)(cameraWorldWidth / spriteWidth);  
       
     }

    void fitCameraHeight()
    {
        SpriteRenderer rend = (SpriteRenderer)GetComponent("Renderer");
        if (rend == null) return;
        
        rend.sprite.texture.filterMode = FilterMode.Point;
        
        // Calculate the sprite's width in world space.
        double spriteWidth = rend.sprite.bounds.size.x;
        
        // Choose a width equal to the height of the camera's visible space.
        double worldWidth =  Camera.main.orthographicSize * 2.0;
        
        // Calculate a uniform scale for the sprite.
        transform.localScale = new Vector2(1.0f,1.0f) * (float)(worldWidth / spriteWidth);      
        
    }
}
