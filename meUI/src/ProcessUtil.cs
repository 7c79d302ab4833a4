/*
 * Component holding a static instance slot, a process time and StartProcess.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProcessUtil : MonoBehaviour
{
	static ProcessUtil  instance;
	float			processTime;
    
	public static void	StartProcess ( ) {
        
    }
}
