/*
 * Runs a puzzle that matches resistors to sockets. Start clears state and then builds a random
 * target map from socket id to resistor id. Sockets report plugs and unplugs, which update a
 * second map. When every socket is filled, the future lever drops and the maps are compared, and
 * the outcome switches the future bulb through GameController. GameController also calls
 * CheckResult when the present lever is pulled.
 */
using System.Collections.Generic;
using UnityEngine;


public class ResistorPuzzleController : MonoBehaviour
{
    public Resistors[] GOResitors;
    public SocketForResistor[] ResistorSockets;
    public LeverController LeverOfTheFutureController;

    /// <summary>
    /// Both maps go from socket id to resistor id: this one holds the target from SetPuzzle, and
    /// the next holds what is plugged in now.
    /// </summary>
    Dictionary<int, int> ResistorsRealPositions = new Dictionary<int, int>();
    Dictionary<int, int> ResistorsActualPositions = new Dictionary<int, int>();

    private void Start()
    {
        // The reset must come first, because SetPuzzle fills the map with Add, which throws on a
        // key that is already present.
        LeverOfTheFutureController.SetInteractionAbilityWithLever(false);
        ResetPuzzle();
        SetPuzzle();
    }

    public void SetPuzzle()
    {
        if (GOResitors != null &&
           ResistorSockets != null &&
           GOResitors.Length == ResistorSockets.Length)
        {
            //declaramos los randoms
            int randomNumResistor = Random.Range(0, GOResitors.Length);
            int randomNumSocket = Random.Range(0, ResistorSockets.Length);

            //recorremos el array de resistencias
            for (int i = 0; i < ResistorSockets.Length; i++)
            {
                //le asignamos a cada socket un id y un control
                ResistorSockets[i].SetSocket(i, this);
                //le asgnamos a cada resistencia un id
                GOResitors[i].SetResistor(i);
                //creamos un numero nuevo de ID de una resitencia respecto a su numero real
                int actualIdResistor;

                // Each id is i plus a random offset, wrapped back into range, so the target is a
                // rotation. Example: 3 of each, resistor offset 1, socket offset 2 gives socket 2
                // to resistor 1, socket 0 to resistor 2, and socket 1 to resistor 0.
                if (i + randomNumResistor < GOResitors.Length)
                {
                    actualIdResistor = i + randomNumResistor;
                }
                else
                {
                    actualIdResistor = i + randomNumResistor - GOResitors.Length;
                }

                int actualSocketId;

                if (i + randomNumSocket < ResistorSockets.Length)
                {
                    actualSocketId = i + randomNumSocket;
                }
                else
                {
                    actualSocketId = i + randomNumSocket - ResistorSockets.Length;
                }

                ResistorsRealPositions.Add(actualSocketId, actualIdResistor);

                print("Resistor " + actualIdResistor + " Socket " + actualSocketId);
            }
        }
    }

    public void SocketPlugged(int idSocket, int idResistor)
    {
        print("<color=#00ff00> Socket Plugged</color> :: idSocket" + idSocket + " idResistor" + idResistor);
        // Plugging into a socket that already has an entry overwrites it, so the count grows only
        // when a new socket is filled.
        if (!ResistorsActualPositions.ContainsKey(idSocket))
        {
            ResistorsActualPositions.Add(idSocket, idResistor);
        }
        else
        {
            ResistorsActualPositions[idSocket] = idResistor;
        }

        // The lever drops and the result is checked only when every socket has an entry.
        SetLeverAlternateTime(ResistorsActualPositions.Count == ResistorSockets.Length);
    }

    public void SocketUnplugged(int idSocket)
    {
        print("<color=#ff0000>Socket Unplugged </color>" + ":: idSocket" + idSocket);
        if (ResistorsActualPositions.ContainsKey(idSocket))
        {
            ResistorsActualPositions.Remove(idSocket);
        }

        SetLeverAlternateTime(ResistorsActualPositions.Count == ResistorsRealPositions.Count);
    }

    void SetLeverAlternateTime(bool isDown)
    {
        LeverOfTheFutureController.SetLeverPosition(isDown);
        // Down runs CheckResult, which sets the future bulb; up turns that bulb off.
        if (isDown)
        {
            CheckResult();
        }
        else
        {
            GameController.instance.CheckPuzzleForFuture(false);
            LeverOfTheFutureController.SetLeverPosition(false);
        }
    }

    public bool CheckResult()
    {
        bool theResultIsOk = false;
        if (ResistorsActualPositions.Count == ResistorsRealPositions.Count)
        {
            theResultIsOk = true;
            // Keys 0 to Count-1 are read directly; when the counts match, every socket index has
            // an entry. The loop does not stop at a mismatch, so every pair is logged.
            for (int i = 0; i < ResistorsActualPositions.Count; i++)
            {
                print("<color=#ffff00>Check Result Resistor</color> " + ResistorsActualPositions[i] + " Socket " + i);
                if (ResistorsActualPositions[i] != ResistorsRealPositions[i])
                {
                    theResultIsOk = false;
                    
                }
            }
        }
        else
        {
            
            theResultIsOk = false;
           
        }
        GameController.instance.CheckPuzzleForFuture(theResultIsOk);
        return theResultIsOk;
    }

    public void ResetPuzzle()
    {
        // Returns to the starting state: both bulbs off, both maps empty, and the future lever up.
        GameController.instance.DefaultLightState();
        ResistorsActualPositions = new Dictionary<int, int>();
        ResistorsRealPositions = new Dictionary<int, int>();
        LeverOfTheFutureController.SetLeverPosition(false);
    }

}
