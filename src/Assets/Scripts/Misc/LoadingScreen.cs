using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour
{
	public Image logo;
	private float timer;

	// Use this for initialization
	void Start()
	{
		logo.color = new Color(1,1,1,0);
	}

	// Update is called once per frame
	void Update()
	{
		// Fades the logo in over five seconds, then loads MainMenu; the clamp keeps alpha at most
		// 1.
		if (timer < 5)
		{
			timer += (1 * Time.deltaTime);
			if (timer > 5)
			{
				timer = 5;
			}
			logo.color = new Color(1,1,1,timer/5);
		}
		else
		{
			logo.color = new Color(1,1,1,1);
			SceneManager.LoadScene("MainMenu");
		}
	}
}
