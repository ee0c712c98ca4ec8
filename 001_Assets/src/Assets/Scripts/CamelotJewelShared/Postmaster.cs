/*
 * A publish/subscribe message bus. Callbacks are kept in one list per PMMessageType, indexed by
 * the enum's integer value. An EventMessage carries a type and optional user data. Send dispatches
 * the message synchronously to every subscriber of its type. SendOnLoad only queues the message
 * until SendLoadMessages is called. The Postmaster singleton registers itself in OnEnable, and
 * GetInstance creates it lazily if none exists yet.
 */
using System.Collections.Generic;

using UnityEngine;

// Data this is passed with a postmaster message
// Must inherit
public class EventMessage
{
    private PMMessageType myType;
    private object myUserData;

    /// <summary>
    /// The type starts at NR_OF_MESSAGE_TYPES, which is one past the last list index. PMMessageType
    /// must therefore be set before Send, or DistributeMessage indexes outside the distribution
    /// list.
    /// </summary>
    public EventMessage()
    {
        myUserData = null;
        myType = PMMessageType.NR_OF_MESSAGE_TYPES;
    }

    ~EventMessage()
    {
    }

    public PMMessageType PMMessageType
    {
        get
        {
            return myType;
        }
        set
        {
            myType = value;
        }
    }

    public void Send()
    {
        Postmaster.GetInstance().DistributeMessage(this);
    }

    /// <summary>
    /// Nothing reaches subscribers here; the message waits in the queue until SendLoadMessages
    /// runs.
    /// </summary>
    public void SendOnLoad()
    {
        Postmaster.GetInstance().DistributeMessageOnLoad(this);
    }
    
    public object UserData
    {
        get
        {
            return myUserData;
        }
        set
        {
            myUserData = value;
        }
    }
}

public class Postmaster : ScriptableObject
{
    private static Postmaster myInstance = null;
    
    private List<List<System.Action<EventMessage>>> myDistributionList;
    private List<EventMessage> myMessagesToSendOnLoad;

    /// <summary>
    /// Builds one empty list per message type, so every value below NR_OF_MESSAGE_TYPES has a list
    /// to index. A second instance trips the assert and still builds its own lists, but GetInstance
    /// keeps returning the first instance.
    /// </summary>
    void OnEnable()
    {
        DebugUtils.Assert(myInstance == null, "Postmaster already created");
        if (myInstance == null)
        {
            myInstance = this;
        }
        
        myMessagesToSendOnLoad = new List<EventMessage>(10);
        myDistributionList = new List<List<System.Action<EventMessage>>>((int)PMMessageType.NR_OF_MESSAGE_TYPES);
		for (int i = 0; i < (int)PMMessageType.NR_OF_MESSAGE_TYPES; ++i)
        {
            myDistributionList.Add(new List<System.Action<EventMessage>>(5));    // guessing arbitrary value
        }
    }

    void OnDestroy()
    {
        DebugUtils.Assert(false, "Postmaster destroyed, should not happen");
    }
    
    public static Postmaster GetInstance()
    {
        if (myInstance == null)
        {
            Debug.Log("Postmaster created in GetInstance()");
            // CreateInstance runs OnEnable, which already sets myInstance and builds the lists;
            // this assignment stores that same object again.
            myInstance = ScriptableObject.CreateInstance("Postmaster") as Postmaster;
        }

        return myInstance;
    }

    public void AddSubsriber(System.Action<EventMessage> aSubscriberFunction, PMMessageType aMessageType)
    {
        // Delegate equality compares both the target object and the method. The same handler is
        // therefore added only once per type, though it can subscribe to several types.
        if (!myDistributionList[(int)aMessageType].Contains(aSubscriberFunction))
			{
            myDistributionList[(int)aMessageType].Add(aSubscriberFunction);
        }
        else
        {
            Debug.Log("Postmaster: Subscriber already added:" + aMessageType.ToString());
        }
    }
    
    public void RemoveSubscriber(System.Action<EventMessage> aSubscriberFunction, PMMessageType aMessageType)
    {
        // List.Remove on a delegate that is not present leaves the list unchanged.
        myDistributionList[(int)aMessageType].Remove(aSubscriberFunction);
    }

    /// <summary>
    /// Calls subscribers in the order they subscribed. Count is re-read on every iteration, so a
    /// subscriber added during dispatch is also called in the same pass.
    /// </summary>
    public void DistributeMessage(EventMessage aMessage)
		{
        int messageType = (int)aMessage.PMMessageType;
        
        int prevCount = myDistributionList[messageType].Count;
        for (int subscriberFunction = 0; subscriberFunction < myDistributionList[messageType].Count; ++subscriberFunction)
        {
            myDistributionList[messageType][subscriberFunction](aMessage);
            
            // Prev count is compared to current distribution list count because in the subscriber function call
            // a subscriber could remove itself from the distribution list, causing the loop to 
            // miss a subscriber
            if (prevCount > myDistributionList[messageType].Count)
                {
                // Example: with subscribers A, B and C, A removes itself at index 0 and the count
                // drops from 3 to 2. The index steps back to -1 and the loop increment returns it
                // to 0, so B, now at index 0, still runs.
                --subscriberFunction;
                prevCount = myDistributionList[messageType].Count;
            }
            else if (prevCount < myDistributionList[messageType].Count)
            {
                prevCount = myDistributionList[messageType].Count;
            }
        }
    }

    public void SendMessage(PMMessageType aMessageType)
    {
        EventMessage message = new EventMessage();
        message.PMMessageType = aMessageType;
        message.Send();
    }

    public void SendMessage(PMMessageType aMessageType, object someUserData)
    {
        EventMessage message = new EventMessage();
        message.PMMessageType = aMessageType;
        message.UserData = someUserData;
        message.Send();
    }

    public void DistributeMessageOnLoad(EventMessage aMessage)
    {
        myMessagesToSendOnLoad.Add(aMessage);
    }

    public void SendLoadMessages()
    {
        // Count is re-read here too, so a message queued while another is being distributed is
        // sent in this same pass. Clear then empties the whole queue.
        for (int i = 0; i < myMessagesToSendOnLoad.Count; ++i)
        {
            DistributeMessage(myMessagesToSendOnLoad[i]);
        }
        myMessagesToSendOnLoad.Clear();
    }
}
