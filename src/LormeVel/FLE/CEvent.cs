/*
 * Declares an event contract. Listeners register under either a string name or an integer ID.
 * Handlers take either no arguments or a CEvent. Events are raised through dispatchEvent or its
 * dispatch aliases, optionally carrying an object payload. CEvent itself has no members.
 */
using UnityEngine;

namespace LormeVel.FLE
{
    public class CEvent
    {
    }

    /// <summary>
    /// Handler form that receives the event object; the plain form below receives nothing.
    /// </summary>
    public delegate void DataEventHandlerFunction (CEvent e);
    public delegate void EventHandlerFunction ();

    public interface IDispatcher 
    {

        // You can set event listener on any eventName string, or eventId


        void addEventListener (string eventName, EventHandlerFunction handler);  
        void addEventListener (int eventID, EventHandlerFunction handler);


        void addEventListener (string eventName, DataEventHandlerFunction handler); 
        void addEventListener (int eventID, DataEventHandlerFunction handler);


        void removeEventListener (string eventName, EventHandlerFunction handler);
        void removeEventListener (int eventID, EventHandlerFunction handler);


        void removeEventListener (string eventName, DataEventHandlerFunction handler);   
        void removeEventListener (int eventID, DataEventHandlerFunction handler); 



        void dispatchEvent (int eventID);
        void dispatchEvent (int eventID, object data);

        void dispatchEvent (string eventName);
        void dispatchEvent (string eventName, object data);

        //alias methods
        void dispatch (int eventID);
        void dispatch (int eventID, object data);

        void dispatch (string eventName);
        void dispatch (string eventName, object data);

        void clearEvents ();


    } 
}
