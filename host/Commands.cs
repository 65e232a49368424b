using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace CalvaLio.Host
{
    /// <summary>
    /// The player's input as text commands: wait SECONDS, click NAME, type NAME TEXT,
    /// send NAME METHOD [ARG], join ROOM. Each command but wait is followed by one frame.
    /// </summary>
    public static class Commands
    {
        public static void Run(string line)
        {
            string[] parts = line.Trim().Split(new[] { ' ' }, 2);
            string rest = parts.Length > 1 ? parts[1] : "";
            switch (parts[0])
            {
                case "":
                    return;
                case "wait":
                    Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                    return;
                case "click":
                    Find(rest).SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                    break;
                case "type":
                    string[] nameAndText = rest.Split(new[] { ' ' }, 2);
                    Find(nameAndText[0]).GetComponent<UIInput>().value = nameAndText.Length > 1 ? nameAndText[1] : "";
                    break;
                case "join":
                    PhotonNetwork.CreateRoom(rest);
                    break;
                case "send":
                    Send(rest.Split(new[] { ' ' }, 3));
                    break;
                default:
                    throw new ArgumentException("unknown command: " + parts[0]);
            }
            Engine.Frame();
        }

        public static GameObject Find(string name)
        {
            return GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);
        }

        /// <summary>
        /// SendMessage with the argument turned into the type the receiving method takes: for a
        /// component, the one on the object the argument names; for a type built from an int (such
        /// as CharEntityID), one built from the number.
        /// </summary>
        private static void Send(string[] args)
        {
            GameObject go = Find(args[0]);
            object value = null;
            if (args.Length > 2)
            {
                MethodInfo method = go.GetComponents<MonoBehaviour>()
                    .SelectMany(c => c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    .FirstOrDefault(m => m.Name == args[1] && m.GetParameters().Length == 1);
                Type type = method == null ? typeof(string) : method.GetParameters()[0].ParameterType;
                ConstructorInfo fromInt = type.GetConstructor(new[] { typeof(int) });
                if (typeof(Component).IsAssignableFrom(type))
                {
                    value = Find(args[2]).GetComponent(type);
                }
                else if (fromInt != null)
                {
                    value = fromInt.Invoke(new object[] { int.Parse(args[2], CultureInfo.InvariantCulture) });
                }
                else
                {
                    value = type.IsEnum ? Enum.Parse(type, args[2]) : Convert.ChangeType(args[2], type, CultureInfo.InvariantCulture);
                }
            }
            go.SendMessage(args[1], value);
        }
    }
}
