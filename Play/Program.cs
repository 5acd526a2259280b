using System.Globalization;
using System.Reflection;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part: loads scene 0, takes typed commands as the player's keys and clicks, runs frames at
// 50 a second and prints what the screen shows. See README.md for the commands.
Scenes.Register();
Application.persistentDataPath = Path.Combine(AppContext.BaseDirectory, "data");
Directory.CreateDirectory(Application.persistentDataPath);
SceneManager.LoadScene(0);
Engine.Step();

string line;
while (!Application.QuitAsked && (line = Console.ReadLine()) != null)
{
    var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                Run(int.Parse(words[1]));
                break;
            case "hold":
                Run(words.Length > 2 ? int.Parse(words[2]) : 1, words[1].Split('+').Select(Enum.Parse<KeyCode>).ToArray());
                // The keys are let go for a frame, so the next hold of the same key is a new press.
                Run(1);
                break;
            case "click":
                Click(words[1], words[2], words[3..]);
                Run(1);
                break;
            case "screen":
                Show();
                break;
            default:
                throw new FormatException();
        }
    }
    catch (Exception e) when (e is FormatException or ArgumentException or IndexOutOfRangeException or InvalidCastException or InvalidOperationException)
    {
        Console.WriteLine("? " + line.Trim() + ": commands are wait N, hold KEYS [N], click OBJECT COMPONENT.MEMBER [VALUE], screen");
    }
}

static void Run(int frames, params KeyCode[] keys)
{
    for (int i = 0; i < frames && !Application.QuitAsked; i++)
    {
        Engine.Step(keys);
    }
}

// What a UI control does: calls a public method of a component of the active object, or sets a member.
static void Click(string objectName, string target, string[] values)
{
    var gameObject = GameObject.Find(objectName) ?? throw new ArgumentException();
    var component = gameObject.transform.GetComponents<Component>().First(c => c.GetType().Name == target.Split('.')[0]);
    var member = component.GetType().GetMember(target.Split('.')[1]).First();
    object Value(int i, Type type) => Convert.ChangeType(values[i], type, CultureInfo.InvariantCulture);
    switch (member)
    {
        case MethodInfo method:
            var arguments = method.GetParameters().Select((p, i) => Value(i, p.ParameterType)).ToArray();
            try
            {
                method.Invoke(component, arguments);
            }
            catch (TargetInvocationException e)
            {
                Engine.Report(e.InnerException);
            }
            break;
        case PropertyInfo property:
            property.SetValue(component, Value(0, property.PropertyType));
            break;
        case FieldInfo field:
            field.SetValue(component, Value(0, field.FieldType));
            break;
    }
}

static void Show()
{
    Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
    foreach (var gameObject in Engine.Objects.Where(o => o.activeInHierarchy))
    {
        var transform = gameObject.transform;
        var animator = gameObject.GetComponent<Animator>();
        if (animator != null || gameObject.GetComponent<Rigidbody2D>() != null)
        {
            var facing = transform.localScale.x < 0 ? "left" : "right";
            var flags = new[] { "isMoving", "isWalking", "isAttacking", "isDead", "IsOpen" }.Where(f => animator?.GetBool(f) == true);
            Console.WriteLine($"{gameObject.name} at ({transform.position.x:0.00}, {transform.position.y:0.00}) facing {facing}, {animator?.State} {string.Join(" ", flags)}");
        }
        foreach (var component in transform.GetComponents<Component>())
        {
            var shown = component switch
            {
                Text text => text.text,
                TextMeshProUGUI text => text.text,
                Slider slider => $"{slider.value}/{slider.maxValue}",
                Image image => image.color.ToString(),
                Light2D light => $"light radius {light.pointLightOuterRadius:0.000}",
                CinemachineVirtualCamera camera => "shake gain " + camera.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>().m_AmplitudeGain,
                SettingsMenu settings when settings.audioMixer.GetFloat("volume", out var volume) => $"volume {volume}, fullscreen {Screen.fullScreen}",
                _ => null
            };
            if (shown != null)
            {
                Console.WriteLine($"  {gameObject.name} {component.GetType().Name}: {shown.Replace("\n", " | ")}");
            }
        }
    }
}
