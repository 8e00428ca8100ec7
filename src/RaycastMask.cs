using UnityEngine;

// Put this script on Image object directly under canvas.
// (Tested on canvas render mode = Screen Overlay)
[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(UnityEngine.UI.Image))]
public class RaycastMask : MonoBehaviour, ICanvasRaycastFilter {
    /// <summary>
    /// Set in Start, so this component must have started before the first raycast reaches
    /// IsRaycastLocationValid.
    /// </summary>
    private UnityEngine.UI.Image _image;
    private Sprite _sprite;

    void Start() {
        _image = GetComponent<UnityEngine.UI.Image>();
    }

    // Given a screen point `sp`, return true if you would like this point to register a "hit" on the object
    // @sp is the raycasted point in screen space
    // @eventCamera is the reference to the camera which is generating this event
    // see: http://answers.unity3d.com/questions/1153081/how-does-the-raycast-event-system-work-on-the-new.html
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) {
        // Firstly update the current sprite
        _sprite = _image.sprite;

        // This cast always holds because RequireComponent guarantees a RectTransform.
        var r = (RectTransform)transform;

        // Convert the point to local space.
        // `sp` is our raycasted point, cursor, sent directly from unity
        // This will give us a 2d point with respect to the rectangle the image is in, local-space
        Vector2 localPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(r, sp, eventCamera, out localPos);

        // Now we need to offset localPos to be relative to the bottom left
        // corner of the image rect, whereas before it was relative to the centre.
        // We can do this with some addition
        var offsetPos = new Vector2(localPos.x + r.pivot.x * r.rect.width, localPos.y + r.pivot.y * r.rect.height);

        // Now we need to divide but the scale factors of the image.
        // That is, if we've scaled the image in the rect to 50% in the x axis,
        // then our sprite is now twice as large in terms of it being half the amount of pixels in the space compared to before

        Rect spriteRect = _sprite.textureRect;

        // Layout rect is the rectangle with respect to the image, so basically
        // the RectTransform's rect (not the sprite), but with an x and y of 0, rather than the pivot position
        var layoutRect = r.rect;

        int x = 0;
        int y = 0;

        switch (_image.type) {
            case UnityEngine.UI.Image.Type.Sliced: {
                    Vector4 border = _sprite.border;
                    // In a sliced image, points inside the left or bottom border map one to one
                    // onto sprite pixels. The right and top borders are measured back from the far
                    // edge. The middle is stretched proportionally.
                    if (offsetPos.x < border.x) {
                        x = Mathf.FloorToInt(spriteRect.x + offsetPos.x);

                    } else if (offsetPos.x > layoutRect.width - border.z) {
                        x = Mathf.FloorToInt(spriteRect.x + spriteRect.width - (layoutRect.width - offsetPos.x));
                    } else {
                        // For example, with a rect width of 200, borders of 10 and 10, and a
                        // sprite width of 40, an offset of 105 maps to 10 + 95/180*20 ≈ 20.5 past
                        // spriteRect.x, which floors to 20.
                        int imageMapPosX = Mathf.FloorToInt(spriteRect.x + border.x + (offsetPos.x - border.x) / (layoutRect.width - border.x - border.z) * (spriteRect.width - border.x - border.z));
                        x = imageMapPosX;
                    }
                    if (offsetPos.y < border.y) {
                        y = Mathf.FloorToInt(spriteRect.y + offsetPos.y);
                    } else if (offsetPos.y > layoutRect.height - border.w) {
                        y = Mathf.FloorToInt(spriteRect.y + spriteRect.height - (layoutRect.height - offsetPos.y));
                    } else {
                        int imageMapPosY = Mathf.FloorToInt(spriteRect.y + border.y + (offsetPos.y - border.y) / (layoutRect.height - border.y - border.w) * (spriteRect.height - border.y - border.w));
                        y = imageMapPosY;
                    }

                    break;
                }
            default: {
                    // Non-sliced types scale across the whole rect. For example, with a rect width
                    // of 200 and a sprite width of 50, an offset of 100 maps to pixel 25 past
                    // spriteRect.x.
                    x = Mathf.FloorToInt(spriteRect.x + spriteRect.width * offsetPos.x / layoutRect.width);
                    y = Mathf.FloorToInt(spriteRect.y + spriteRect.height * offsetPos.y / layoutRect.height);
                    break;
                }
        }

        // This gets the alpha value at point `(x, y)`
        // If the value is zero then we return false
        // This is because we want to have no raycast hit if the image is non-opaque at that point
        try {
            // GetPixel throws UnityException when the texture is not readable. In that case the
            // filter removes itself, so later raycasts use the default rectangle test, and this
            // one reports no hit.
            Color c = _sprite.texture.GetPixel(x, y);

            // Any alpha above zero counts as a hit, so only fully transparent pixels let clicks
            // pass through.
            return c.a > 0;
        } catch (UnityException e) {
            Debug.LogError("Mask texture not readable, set your sprite to Texture Type 'Advanced' and check 'Read/Write Enabled'" + e.Message);
            Destroy(this);
            return false;
        }
    }
}
