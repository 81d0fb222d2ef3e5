// Stand-in for the host platform's module interface (TGS.ModuleInterface.*, ModuleInteropData):
// the module base class, the window type and the event center, with the host's side of each call.
using System.Collections.Generic;
using System.Linq;

namespace ModuleInteropData
{
    public enum EventType
    {
        NavModuleLoadComplete
    }
}

namespace TGS.ModuleInterface.Window
{
    public interface IGSWindow
    {
    }
}

namespace TGS.ModuleInterface.Module
{
    using TGS.ModuleInterface.Window;

    public abstract class CommonModule
    {
        /// <summary>Host side: loads the module.</summary>
        public void Load()
        {
            InitModule();
        }

        /// <summary>Host side: opens a file through the module.</summary>
        public IGSWindow OpenFile(string filePath, params object[] args)
        {
            return OnOpenFile(filePath, args);
        }

        protected virtual void InitModule()
        {
        }

        public abstract IGSWindow NewWindow(object[] args);

        protected abstract IGSWindow OnOpenFile(string filePath, params object[] args);
    }
}

namespace TGS.ModuleInterface.EventCenter
{
    public interface IListener
    {
        int[] GetEventIDs();
        object Invoke(int key, object eArgs = null);
    }

    public class EventHelper
    {
        private readonly List<IListener> _listeners = new List<IListener>();

        public static EventHelper Instance { get; } = new EventHelper();

        public void AddListener(IListener listener)
        {
            _listeners.Add(listener);
        }

        public void RemoveListener(IListener listener)
        {
            _listeners.Remove(listener);
        }

        /// <summary>Host side: raises an event to the listeners that asked for it; returns their answers.</summary>
        public List<object> Raise(int eventId, object args = null)
        {
            return _listeners.Where(l => l.GetEventIDs().Contains(eventId)).ToList()
                .Select(l => l.Invoke(eventId, args)).ToList();
        }
    }
}
