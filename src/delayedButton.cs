using UnityEngine;

public class delayedButton : MonoBehaviour {

    /// <summary>
    /// Starts false, so the gauge charges from empty once Update runs.
    /// </summary>
    private bool isactive;
    private float timer;
    public float value; //0..1 fillrate of the button
    private float fillWidth;
    private float fillHeight;
    private float restime = 20f; //button recharge period in seconds
    
    public SpriteRenderer fill; //SpriteRenderer
    private Sprite cropped; //last copy made by Update, destroyed when replaced
    
    //collected components
    MButton thisbutton;
    Game thisgame;
    
    // Use this for initialization
	void Awake () {
        value = 0f;
        // Full sprite size is captured once because Update replaces fill.sprite with a cropped
        // copy.
        fillWidth = fill.sprite.rect.width;
        fillHeight = fill.sprite.rect.height;
        thisbutton = this.gameObject.GetComponent<MButton>();
        thisgame = Camera.main.GetComponent<Game>();
	}
	
	public void PushTheButton()
	{
		isactive = false;
		timer = 0f;
		this.GetComponent<MButton>().enable = false;
	}

    void activateButton()
    {
        isactive = true;
        thisbutton.enable = true;
    }

	// Update is called once per frame
	void Update () {
        // Charging freezes while paused or after the game ends.
        if (MApplication.instance.pause || thisgame.isfinished) return;
		if (!isactive)
		{
		    timer += Time.deltaTime;
   			// E.g. 5 seconds into a 20 second recharge gives 0.25.
   			value = timer / restime;
			if (value >= 1f) { value = 1f; activateButton();}

			// Height is kept at least 1 so the crop rect is never empty.
			Rect newrect = new Rect(0f,0f,fillWidth,Mathf.Max(1f,value*fillHeight)); 
			// Pivot 0.5/value keeps the crop's bottom where the full sprite's bottom was, e.g.
			// 0.25 gives pivot 2; value 0 skips the division.
			Sprite previous = cropped;
			fill.sprite = cropped = Sprite.Create(fill.sprite.texture,newrect,new Vector2(0.5f, (value > 0f) ? 0.5f/value:0f));
			if (previous != null) Destroy(previous);
		}
	}
    
}
