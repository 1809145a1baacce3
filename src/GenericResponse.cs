/*
 * Holds a single result string read from a server response.
 */
using UnityEngine;

public class GenericResponse {
    public string result
    {
        get;
        set;
    }
}
