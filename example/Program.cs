// The host's part, as Unity plays it: loads scenes, runs frames, passes a user's taps on and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The platform is set before the first scene loads, so any script that reads it during Awake or
// Start already sees Android.
Application.platform = RuntimePlatform.Android;
// LoadLevel builds the menu's prefabs and runs their Awake at once; Start and Update wait until a
// wait command runs frames.
Application.LoadLevel("MainMenu");

string line;

// Reads commands until the input ends; splitting drops empty words, so extra spaces between words
// do no harm.
while((line = Console.ReadLine()) != null)
{
	try
	{
		run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
	}
	catch(Exception e)
	{
		// Any failure, such as a missing word or text that does not parse, is printed with its
		// line, and the loop goes on to the next command.
		Console.WriteLine("bad command '" + line + "': " + e.Message);
	}
}

void run(string[] words)
{
	// An empty line gives no words, so FirstOrDefault yields null and falls to the unknown-command
	// case.
	switch(words.FirstOrDefault())
	{
		case "load": Application.LoadLevel(words[1]); break;
		// Touches go through UICamera, which reports whether the object took them.
		case "click": touched(words[1], UICamera.click(find(words[1]))); break;
		case "press": touched(words[1], UICamera.press(find(words[1]), true)); break;
		case "release": touched(words[1], UICamera.press(find(words[1]), false)); break;
		// A drag is only sideways: "drag stick 50" sends a 50-pixel x delta.
		case "drag": touched(words[1], UICamera.drag(find(words[1]), new Vector2(number(words[2]), 0f))); break;
		case "tilt": Input.acceleration = new Vector3(number(words[1]), 0f, 0f); break;
		case "key": Input.axes[words[1]] = number(words[2]); break;
		case "platform": Application.platform = words[1] == "desktop" ? RuntimePlatform.WindowsPlayer : Enum.Parse<RuntimePlatform>(words[1], true); break;
		// "wait 1.5" runs 90 frames of 1/60 s each.
		case "wait": PlayerLoop.run(number(words[1])); break;
		case "show": foreach(GameObject obj in PlayerLoop.objects.Where(obj => obj.transform.parent == null).ToList()) show(obj.transform, ""); break;
		case "get": Console.WriteLine(field(words[1], out object target).GetValue(target)); break;
		case "set": FieldInfo setField = field(words[1], out object setTarget); setField.SetValue(setTarget, convert(words[2], setField.FieldType)); break;
		case "call": call(words); break;
		default: throw new ArgumentException("unknown command");
	}
}

float number(string text)
{
	// The invariant culture makes "0.5" parse the same under any machine locale.
	return float.Parse(text, CultureInfo.InvariantCulture);
}

GameObject find(string name)
{
	// Takes the first object with that exact name, whether it is active or not.
	return PlayerLoop.objects.FirstOrDefault(obj => obj.name == name) ?? throw new ArgumentException("no object " + name);
}

void touched(string name, bool isReached)
{
	if(!isReached)
		Console.WriteLine(name + " does not respond (hidden or disabled)");
}

void show(Transform transform, string indent)
{
	GameObject obj = transform.gameObject;
	
	// An inactive object prints nothing, but its children are still visited below, and each prints
	// by its own active flag.
	if(obj.active)
	{
		string text = indent + obj.name;
		
		if(obj.GetComponent<UILabel>() is UILabel label)
			text += " label \"" + label.text + "\"" + colour(label.color);
		
		if(obj.GetComponent<UISprite>() is UISprite sprite)
			text += " sprite " + (sprite.enabled ? "on" : "off") + " alpha " + sprite.alpha.ToString("0.##") + " fill " + sprite.fillAmount.ToString("0.##");
		
		if(obj.GetComponent<UIButton>() is UIButton button)
			text += " button " + (button.isEnabled ? "on" : "off");
		
		Console.WriteLine(text);
	}
	
	foreach(Transform child in transform)
		show(child, indent + "  ");
}

string colour(Color color)
{
	// White, the widgets' default colour, adds nothing; other colours print r,g,b, for example
	// "colour 1,0,0", and alpha is left out.
	return color.r == 1f && color.g == 1f && color.b == 1f ? "" : " colour " + color.r.ToString("0.##") + "," + color.g.ToString("0.##") + "," + color.b.ToString("0.##");
}

// Class.member: a static member, or one of Class.instance.
Type type(string name, out string member, out object target)
{
	// "GameData.bestSpeed" gives type GameData and member bestSpeed; a name without a dot fails
	// and is reported as a bad command.
	string[] parts = name.Split('.');
	Type found = typeof(GameData).Assembly.GetTypes().FirstOrDefault(t => t.Name == parts[0]) ?? throw new ArgumentException("no class " + parts[0]);
	member = parts[1];
	// The target is the value of a public static field named instance, or null when there is none.
	target = found.GetField("instance")?.GetValue(null);
	return found;
}

FieldInfo field(string name, out object target)
{
	FieldInfo found = type(name, out string member, out target).GetField(member) ?? throw new ArgumentException("no field " + name);
	if(found.IsStatic)
		target = null;
	else if(target == null)
		throw new ArgumentException("no instance of " + found.DeclaringType.Name);
	return found;
}

void call(string[] words)
{
	MethodInfo method = type(words[1], out string member, out object target).GetMethod(member) ?? throw new ArgumentException("no method " + words[1]);
	ParameterInfo[] parameters = method.GetParameters();
	// Words after the method name fill the parameters in order; any parameter without a word gets
	// its declared default.
	object[] args = parameters.Select((p, i) => i + 2 < words.Length ? convert(words[i + 2], p.ParameterType) : p.DefaultValue).ToArray();
	// DoNotWrapExceptions lets the method's own exception message reach the error line.
	object result = method.Invoke(method.IsStatic ? null : target ?? throw new ArgumentException("no instance"), BindingFlags.DoNotWrapExceptions, null, args, null);
	if(method.ReturnType != typeof(void))
		Console.WriteLine(result);
}

object convert(string text, Type type)
{
	// Enums parse by name, ignoring case; other types go through Convert.ChangeType, so "2.5"
	// becomes a float.
	return type.IsEnum ? Enum.Parse(type, text, true) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
}
