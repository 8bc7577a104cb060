using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoundMark : MonoBehaviour
{


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //バウンドマークの消え方を変更
    public IEnumerator MarkLost()
    {
        // Fades from 0.5 alpha in steps of 0.2 every 0.05 seconds. After three steps alpha is
        // -0.1, which ends the loop.
        float alpha = 0.5f;
        var sprite = GetComponent<SpriteRenderer>();
        while(alpha > 0)
        {
            alpha -= 0.2f;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, alpha);
            yield return new WaitForSeconds(0.05f);
        }
        gameObject.SetActive(false);
        // Alpha is restored after hiding so the next activation shows the mark at full strength
        // again.
        sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0.5f);
    }
}
