/*
 * Static wrappers around Unity's immediate-mode GUI that let callers lay controls out in a fixed
 * 1024 by 768 design space. Each helper scales the given rectangle horizontally by
 * Screen.width/1024 and vertically by Screen.height/768 before drawing. The static portraitMode
 * flag makes several helpers scale both sides by one factor to keep squares or proportions, and it
 * chooses which screen dimension picks the font. Most helpers overwrite fields of the GUIStyle
 * they are given, so the caller's style object is changed as a side effect. They call GUI
 * functions, so they belong inside OnGUI.
 */
using UnityEngine;
using System;

public class GUIExt : ScriptableObject
{
    // This class cannot be instantiated with a constructor.     
    private GUIExt(){}

    public enum FontType {
        Small,Normal
    }

    /// <summary>
    /// Created lazily by GetInstance; none of the static drawing helpers use it.
    /// </summary>
    private static GUIExt _instance = null;
    /// <summary>
    /// Design-space reference size. For example, x = 700 on a 1280-wide screen becomes 700 / 1024 *
    /// 1280 = 875.
    /// </summary>
    private static float MAX_WIDTH = 1024f;
    private static float MAX_HEIGHT = 768f;
    /// <summary>
    /// Read live on every call, so a resolution change takes effect on the next call with no
    /// caching.
    /// </summary>
    private static float TARGET_WIDTH { get { return Screen.width; } }
    private static float TARGET_HEIGHT { get { return Screen.height; } }

    /// <summary>
    /// Set by outside code; it changes sizing in the aspect helpers, RotatingTexture and
    /// getRightFont.
    /// </summary>
    public static bool portraitMode = false;

    public static GUIExt GetInstance()
    {
        if (_instance == null)
        {
            // Created by type name through ScriptableObject.CreateInstance, which avoids the
            // private constructor.
            _instance = (GUIExt)ScriptableObject.CreateInstance("GUIExt");
        }
        return _instance;
    }

    /// <summary>
    /// For example, Rect(700, 400, 200, 90) on a 1920x1080 screen becomes x 1312.5, y 562.5, width
    /// 375 and height 126.5625.
    /// </summary>
    public static Rect ConverterRect(Rect drawRect)
    {
        return new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT,
            drawRect.width / MAX_WIDTH * TARGET_WIDTH, drawRect.height / MAX_HEIGHT * TARGET_HEIGHT);
    }

    public static float ConverterWidth(float width)
    {
        return width / MAX_WIDTH * TARGET_WIDTH;
    }
    public static float ConverterHeight(float height)
    {
        return height / MAX_HEIGHT * TARGET_HEIGHT;
    }

	public static void DrawTexture(Rect drawRect, Texture2D tex)
	{
		Rect tempRect = new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT,
		                         drawRect.width / MAX_WIDTH * TARGET_WIDTH, drawRect.height / MAX_HEIGHT * TARGET_HEIGHT);
        // The visible area is extended upward by the 50-unit design margin. The top offset is
        // scaled by width, and the extra height is scaled by height.
        Rect screenRect = new Rect(0, -50f / MAX_WIDTH * TARGET_WIDTH, Screen.width ,  Screen.height + 50f / MAX_HEIGHT * TARGET_HEIGHT);

        // Axis-aligned overlap test. Textures entirely outside the area are skipped, while partly
        // visible ones are still drawn whole.
        if (tempRect.x < screenRect.x + screenRect.width && tempRect.x + tempRect.width > screenRect.x &&
            tempRect.y < screenRect.y + screenRect.height && tempRect.y + tempRect.height > screenRect.y)
        {
            GUI.DrawTexture(tempRect, tex);
        }
	}
    public static void RotatingTexture(Rect drawRect, Texture2D tex, float _angle)
    {
        Matrix4x4 svMat;
        Vector2 pivotPoint;
        int side;
        Rect tempRect;

        // The target is a square, so the rotated image keeps its proportions. In portrait the side
        // comes from the scaled width, otherwise from the scaled height; for example, height 90 on
        // a 1080-tall screen gives 126.5625, which the int cast truncates to 126.
        if(portraitMode)
        {
            side = (int)ConverterWidth(drawRect.width);
            tempRect = new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT, side, side);
        }else
        {
            side = (int)ConverterHeight(drawRect.height);
            tempRect = new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT, side, side);
        }
        

        // First, save the current matrix.
        svMat = GUI.matrix;

        // Next, we determine the center of the rect that we wish to draw in; the pivot point of the rotatio will
        //  be this point.
        pivotPoint.x = tempRect.x + tempRect.width / 2;
        // Rotation is about the centre of the square, so the texture spins in place.
        pivotPoint.y = tempRect.y + tempRect.height / 2;

        // Next, we rotate. What this function does is basically combined the current matrix of the GUI context
        //  with a new matrix that represents a rotation around the specified point (pivotPoint variable).
        GUIUtility.RotateAroundPivot(_angle, pivotPoint);

        // Now we draw our object.  Keep in mind that it will be rotated; also keep in mind that we are drawing
        //  in a rotated co-ordinate system.  That's why we saved the old one before performing the rotation.
        GUI.DrawTexture(tempRect, tex);

        // Finally, we restore the old coordinate system.
        GUI.matrix = svMat;
    }

    /// <summary>
    /// Same scaling as DrawTexture, but it always draws, with no visibility test.
    /// </summary>
    public static void DrawTextureNoBorder(Rect drawRect, Texture2D tex)
    {
        Rect tempRect = new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT,
                                 drawRect.width / MAX_WIDTH * TARGET_WIDTH, drawRect.height / MAX_HEIGHT * TARGET_HEIGHT);


        GUI.DrawTexture(tempRect, tex);
    }

    public static void DrawTextureAspect(Rect drawRect, Texture2D tex)
    {
        Rect tempRect;
        // Both sides use one factor, so the texture keeps its design proportions: the width factor
        // in portrait and the height factor in landscape. In landscape, 200x100 on 1920x1080 uses
        // 1080/768 = 1.40625, giving 281.25 by 140.625, while x is still scaled by width.
        if(portraitMode)
        {
            tempRect = new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT,
             drawRect.width / MAX_WIDTH * TARGET_WIDTH, drawRect.height / MAX_WIDTH * TARGET_WIDTH);

        }else
        {
            
            tempRect = new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT,
             drawRect.width / MAX_HEIGHT * TARGET_HEIGHT, drawRect.height / MAX_HEIGHT * TARGET_HEIGHT);
        }

        GUI.DrawTexture(tempRect, tex);
    }

    public static void DrawTextureAspectFull(Rect drawRect, Texture2D tex)
    {
        Rect tempRect;
        if (portraitMode)
        {
            tempRect = new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT,
             drawRect.width / MAX_WIDTH * TARGET_WIDTH, drawRect.height / MAX_WIDTH * TARGET_WIDTH);
            
        }else
        {
            // In landscape the texture fills the whole screen from the unscaled x and y. The size
            // in drawRect is ignored.
            tempRect = new Rect(drawRect.x, drawRect.y, TARGET_WIDTH, TARGET_HEIGHT);
        }

        GUI.DrawTexture(tempRect, tex);
    }

    public static bool Button(Rect drawRect, string name, GUIStyle style)
    {
        // Sets the font of the caller's style on every call, replacing whatever font it held.
        style.font = getRightFont(FontType.Normal);
        Rect tempRect = new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT,
                                 drawRect.width / MAX_WIDTH * TARGET_WIDTH, drawRect.height / MAX_HEIGHT * TARGET_HEIGHT);

        return GuiButton.Button(tempRect, name, style);
    }

    public static bool AspectButton(Rect drawRect, string name, GUIStyle style,Texture2D tex)
    {
        // Copying the active background onto hover makes a hovered button look the same as a
        // pressed one.
        style.hover.background = style.active.background;
        style.font = getRightFont(FontType.Normal);
        Rect tempRect;

        // The button is made square. In portrait the side comes from drawRect.width; in landscape
        // it comes from drawRect.height, and the other dimension is ignored.
        if( portraitMode)
        {
            
            tempRect = new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT,
                                 drawRect.width / MAX_WIDTH * TARGET_WIDTH, drawRect.width / MAX_WIDTH * TARGET_WIDTH);

        }else
        {
            
            tempRect = new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT,
                                 drawRect.height / MAX_HEIGHT * TARGET_HEIGHT, drawRect.height / MAX_HEIGHT * TARGET_HEIGHT);

        }

        return GuiButton.Button(tempRect, name, style);
    }

    /// <summary>
    /// Returns the same square rectangle that AspectButton would use, so callers can place other
    /// content relative to it without drawing.
    /// </summary>
    public static Rect GetAspectbuttonRect(Rect drawRect)
    {
        Rect tempRect;

        if( portraitMode)
        {
            
            tempRect = new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT,
                                 drawRect.width / MAX_WIDTH * TARGET_WIDTH, drawRect.width / MAX_WIDTH * TARGET_WIDTH);

        }else
        {
            
            tempRect = new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT,
                                 drawRect.height / MAX_HEIGHT * TARGET_HEIGHT, drawRect.height / MAX_HEIGHT * TARGET_HEIGHT);

        }
        return tempRect;
    }
	public static bool PopUpButton(Rect drawRect, string name, GUIStyle style)
	{
		// Same hover override and font as AspectButton, but with the plain per-axis scaling of
		// Button.
		style.hover.background = style.active.background;
		style.font = getRightFont(FontType.Normal);
		Rect tempRect = new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT,
		                         drawRect.width / MAX_WIDTH * TARGET_WIDTH, drawRect.height / MAX_HEIGHT * TARGET_HEIGHT);

		return GuiButton.Button(tempRect, name, style);
	}

    public static bool Toggle(Rect drawRect, bool reply, string name, GUIStyle style)
    {
        Rect tempRect = new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT,
                                 drawRect.width / MAX_WIDTH * TARGET_WIDTH, drawRect.height / MAX_HEIGHT * TARGET_HEIGHT);
        style.font = getRightFont(FontType.Normal);
        return GUI.Toggle(tempRect, reply, name, style);

    }

    public static bool ToggleButton(Rect drawRect, bool reply, string name, GUIStyle style)
    {
        // Also changes the caller's style alignment, which persists after this call.
        style.alignment = TextAnchor.MiddleLeft;
        Rect tempRect = new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT,
                                 drawRect.width / MAX_WIDTH * TARGET_WIDTH, drawRect.height / MAX_HEIGHT * TARGET_HEIGHT);
        // The 40x40 toggle box scales both sides by width so that it stays square. The label
        // rectangle is then moved 50 right and 5 down, both offsets scaled by width.
        Rect btnRect = new Rect(tempRect.x, tempRect.y, ConverterWidth(40), ConverterWidth(40));

        GUIStyle myStyle = new GUIStyle();
        myStyle.normal.textColor = Color.white;
        myStyle.active.textColor = Color.red;
        myStyle.hover.textColor = Color.red;
        myStyle.font = getRightFont(FontType.Normal);
        tempRect.x += ConverterWidth(50);
        tempRect.y += ConverterWidth(5);
        GUI.Label(tempRect, name, myStyle);
        if (reply)
        {
            // The toggle image is loaded from Resources on every call, chosen by the current
            // state.
            style.normal.background = Resources.Load("toggleOn") as Texture2D;
        }else
        {
            style.normal.background = Resources.Load("toggleOff") as Texture2D;
        }
        // True when the toggle changed state this frame or the label area was clicked. The caller
        // must flip its own value, because the new toggle value is not returned.
        bool toggled = GUI.Toggle(btnRect, reply, " ", style) != reply;

        return toggled || CheckHit(tempRect);
    }

    public static bool ButtonSmall(Rect drawRect, string name, GUIStyle style)
    {
        style.font = getRightFont(FontType.Small);
        Rect tempRect = new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT,
                                 drawRect.width / MAX_WIDTH * TARGET_WIDTH, drawRect.height / MAX_HEIGHT * TARGET_HEIGHT);

        return GuiButton.Button(tempRect, name, style);
    }

    public static void Label(Rect drawRect, string name, GUIStyle style)
    {
        style.font = getRightFont(FontType.Normal);
        Rect tempRect = new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT,
                                 drawRect.width / MAX_WIDTH * TARGET_WIDTH, drawRect.height / MAX_HEIGHT * TARGET_HEIGHT);

        GUI.Label(tempRect, name, style);
    }
	/// <summary>
	/// The last measured content rectangle, kept across calls so that an unusable measurement can
	/// fall back to the previous one.
	/// </summary>
	static public Rect contentRect;
	public static float LabelAutoSize(Rect drawRect, string name, GUIStyle style)
	{
		GUIContent gc = new GUIContent(name);
		style.font = getRightFont(FontType.Normal);
		// Width is scaled to the screen, but height is passed through unscaled because it is
		// replaced by the measured height below.
		Rect tempRect = new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT,
		                         drawRect.width / MAX_WIDTH * TARGET_WIDTH, drawRect.height);

		// Fixing the width makes the measurement give the wrapped text height at that width. It
		// also changes the caller's style permanently.
		style.fixedWidth = tempRect.width;
		
		
		Rect tmpRect = contentRect;
		contentRect = GUILayoutUtility.GetRect(gc,style); 
		// Heights under 10 are treated as unusable, for example the placeholder rectangle GetRect
		// returns during layout, and the previous measurement is kept.
		if(contentRect.height < 10){ contentRect = tmpRect;}
		tempRect.height = contentRect.height;

		GUI.Label(tempRect, name, style);

		// Converts the height back to design units and adds 5% spacing. A measured height of 56 on
		// a 1080-tall screen returns 56 / 1080 * 768 * 1.05, about 41.81.
		return tempRect.height/TARGET_HEIGHT * MAX_HEIGHT * 1.05f;
	}
    public static void LabelSmall(Rect drawRect, string name, GUIStyle style)
    {
        style.font = getRightFont(FontType.Small);
        Rect tempRect = new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT,
                                 drawRect.width / MAX_WIDTH * TARGET_WIDTH, drawRect.height / MAX_HEIGHT * TARGET_HEIGHT);

        GUI.Label(tempRect, name, style);
    }

    public static string TextArea(Rect drawRect, string name, GUIStyle style)
    {
        style.font = getRightFont(FontType.Normal);
        Rect drawRectTemp = new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT,
                                 drawRect.width / MAX_WIDTH * TARGET_WIDTH, drawRect.height / MAX_HEIGHT * TARGET_HEIGHT);

        Rect screenRect = new Rect(0, -50f / MAX_WIDTH * TARGET_WIDTH, Screen.width ,  Screen.height + 50f / MAX_HEIGHT * TARGET_HEIGHT);
        // Only fields whose centre lies inside the extended screen area get a control. Otherwise
        // the text comes back unchanged and no input is taken.
        if (screenRect.Contains(drawRectTemp.center ))
            return GUI.TextArea(drawRectTemp, name, style);
         else
             return name;
    }

	public static string TextAreaLabled(Rect drawRect, string name, string lable, GUIStyle style)
	{
		bool showLabel = true;
		style.font = getRightFont(FontType.Normal);
		Rect drawRectTemp = new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT,
		                             drawRect.width / MAX_WIDTH * TARGET_WIDTH, drawRect.height / MAX_HEIGHT * TARGET_HEIGHT);

		// The placeholder label is drawn only while the field is empty and not focused.
		// SetNextControlName gives the field the label text as its name, so the focus check works
		// on the next frame.
		if(GUI.GetNameOfFocusedControl() == lable || name.Length > 0)
		{
			showLabel = false;
		}
		GUI.SetNextControlName(lable);
		// Input is limited to 35 characters.
		name = GUI.TextArea(drawRectTemp, name,35 , style);

		if(showLabel){
			GUI.Label(drawRectTemp, lable, style);
		}
		return name;
	
	}

	public static string TextAreaLabledDigit(Rect drawRect, string name, string lable, GUIStyle style)
	{
		bool showLabel = true;
		style.font = getRightFont(FontType.Normal);
		Rect drawRectTemp = new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT,
		                             drawRect.width / MAX_WIDTH * TARGET_WIDTH, drawRect.height / MAX_HEIGHT * TARGET_HEIGHT);
		
		if(GUI.GetNameOfFocusedControl() == lable || name.Length > 0)
		{
			showLabel = false;
		}

		GUI.SetNextControlName(lable);
		
		long num = 0;
		bool isNumber = true;
		
		if(name.Length >0)
		{
			// Text that doesn't parse as a long keeps only its digits, so "12a3" becomes "123".
			// Text that parses, such as "-5", is kept as it is, including the sign.
			isNumber = long.TryParse(name, out num);
			if(!isNumber)
			{
				name = new string(Array.FindAll(name.ToCharArray(), c => c >= '0' && c <= '9'));
			}
		} 
		// Input is limited to 10 characters.
		name = GUI.TextArea(drawRectTemp, name,10 , style);
		
		if(showLabel){
			GUI.Label(drawRectTemp, lable, style);
		}
		return name;
		
	}

    public static string Password(Rect drawRect, string name, GUIStyle style)
    {
        style.font = getRightFont(FontType.Normal);
        Rect drawRectTemp = new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT,
                                 drawRect.width / MAX_WIDTH * TARGET_WIDTH, drawRect.height / MAX_HEIGHT * TARGET_HEIGHT);

        Rect screenRect = new Rect(0, -50f / MAX_WIDTH * TARGET_WIDTH, Screen.width ,  Screen.height + 50f / MAX_HEIGHT * TARGET_HEIGHT);
        // Like TextArea, it is drawn only when the field's centre is in view. Otherwise the value
        // is returned untouched.
        if (screenRect.Contains(drawRectTemp.center ))
            return GUI.PasswordField(drawRectTemp, name, '*' ,style);
        else
            return name;
    }


    public static string PasswordLabled(Rect drawRect, string name, string lable, GUIStyle style)
    {
        bool showLabel = true;
        style.font = getRightFont(FontType.Normal);
        Rect drawRectTemp = new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT,
                                     drawRect.width / MAX_WIDTH * TARGET_WIDTH, drawRect.height / MAX_HEIGHT * TARGET_HEIGHT);

        // Same placeholder and focus-name scheme as TextAreaLabled.
        if (GUI.GetNameOfFocusedControl() == lable || name.Length > 0)
        {
            showLabel = false;
        }
        GUI.SetNextControlName(lable);
        // Masked with '*' and limited to 20 characters.
        name = GUI.PasswordField(drawRectTemp, name, '*',20, style);

        if (showLabel)
        {
            GUI.Label(drawRectTemp, lable, style);
        }
        return name;

    }

    public static string TextAreaSmall(Rect drawRect, string name, GUIStyle style)
    {
        style.font = getRightFont(FontType.Small);
        Rect drawRectTemp = new Rect(drawRect.x / MAX_WIDTH * TARGET_WIDTH, drawRect.y / MAX_HEIGHT * TARGET_HEIGHT,
                                 drawRect.width / MAX_WIDTH * TARGET_WIDTH, drawRect.height / MAX_HEIGHT * TARGET_HEIGHT);

        Rect screenRect = new Rect(0, -50f / MAX_WIDTH * TARGET_WIDTH, Screen.width ,  Screen.height + 50f / MAX_HEIGHT * TARGET_HEIGHT);
        if (screenRect.Contains(drawRectTemp.center ))
            return GUI.TextArea(drawRectTemp, name, style);
        else
            return name;
    }


    public static bool CheckHit(Rect area)
    {
        // Input.mousePosition has its origin at the bottom left, while GUI rectangles use the top
        // left, so y is flipped. On a 1080-tall screen, a mouse y of 100 becomes 980.
        Vector2 mousePos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
        // True only in the frame the left button is released over the area, not while it is held
        // down.
        if (area.Contains(mousePos) && Input.GetMouseButtonUp(0))
            return true;
        return false;
    }

    /// <summary>
    /// Picks the font size from screen height in portrait and screen width in landscape, with Small
    /// one size step below Normal. Each band includes its upper bound: a 1280-wide landscape screen
    /// gets Ubuntu32 for Normal and Ubuntu28 for Small. Fonts are loaded from Resources on every
    /// call.
    /// </summary>
    public static Font getRightFont(FontType type)
    {
        if(portraitMode)
        {
            if(type == FontType.Normal)
            {
                if( Screen.height <= 640)
                    return (Font)Resources.Load("Fonts/Ubuntu14");
                else if(Screen.height > 640 && Screen.height <= 800)
                    return (Font)Resources.Load("Fonts/Ubuntu18");
                else if(Screen.height > 800 && Screen.height <= 1024)
                    return (Font)Resources.Load("Fonts/Ubuntu22");
                else if(Screen.height > 1024 && Screen.height <= 1280 )
                    return (Font)Resources.Load("Fonts/Ubuntu26");
                else
                    return (Font)Resources.Load("Fonts/Ubuntu30");
            }else
            {
                if( Screen.height <= 640)
                    return (Font)Resources.Load("Fonts/Ubuntu10");
                else if(Screen.height > 640 && Screen.height <= 800)
                    return (Font)Resources.Load("Fonts/Ubuntu14");
                else if(Screen.height > 800 && Screen.height <= 1024)
                    return (Font)Resources.Load("Fonts/Ubuntu18");
                else if(Screen.height > 1024 && Screen.height <= 1280 )
                    return (Font)Resources.Load("Fonts/Ubuntu22");
                else
                    return (Font)Resources.Load("Fonts/Ubuntu26");
            }
        }else
        {
            if(type == FontType.Normal)
            {
                if( Screen.width <= 480)
                    return (Font)Resources.Load("Fonts/Ubuntu14");
                else if(Screen.width > 480 && Screen.width <= 854)
                    return (Font)Resources.Load("Fonts/Ubuntu20");
                else if(Screen.width > 854 && Screen.width <= 1024)
                    return (Font)Resources.Load("Fonts/Ubuntu26");
                else if(Screen.width > 1024 && Screen.width <= 1280 )
                    return (Font)Resources.Load("Fonts/Ubuntu32");
                else
                    return (Font)Resources.Load("Fonts/Ubuntu38");
            }else
            {
                if( Screen.width <= 480)
                    return (Font)Resources.Load("Fonts/Ubuntu10");
                else if(Screen.width > 480 && Screen.width <= 854)
                    return (Font)Resources.Load("Fonts/Ubuntu16");
                else if(Screen.width > 854 && Screen.width <= 1024)
                    return (Font)Resources.Load("Fonts/Ubuntu22");
                else if(Screen.width > 1024 && Screen.width <= 1280 )
                    return (Font)Resources.Load("Fonts/Ubuntu28");
                else
                    return (Font)Resources.Load("Fonts/Ubuntu34");
            }
        }
    }
}
