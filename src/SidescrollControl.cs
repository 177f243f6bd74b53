using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

[System.Serializable]
[RequireComponent(typeof(CharacterController))]

public class SidescrollControl : MonoBehaviour {

	public bool versionePc;
	public float velocita;

	public GameObject jumpButton;
	public GameObject attackButton;

	public GameObject grafica;
	public Animator animator;

	public Button buttonPause;
	public Transform startPoint;
	public Transform restartPoint;
	public bool respawn;
	public float velocitaArrampicata = 11.5f;

	public float forwardSpeed = 4f;
	public float jumpSpeed = 16f;
	public float inAirMultiplier = 0.25f;
	public float gravityMultipler;
	public float flySpeed;

	public Transform throwPoint;
	public GameObject[] throwObj;
	public int bulletSpeed;
	public float reloadTime;
	
	public SmoothFollow2D camFollow;

	private Transform thisTransform;
	public CharacterController character;
	public Vector3 velocity;
	public bool canJump = true;

	public  bool        		pause;
	public  float   			inGameTime;
	public int 		 			gameTime;
	public Text       			timeText;
	public  bool        		timer;
	public  float   			time = 4F;
	
	private float				tempoCapriola;

	public  bool        		fly;
	public bool nuoto;

	public bool doubleJump;
	public bool jump;
	public int direction = 1;
	public bool wall;
	
	public bool scalata;
	public float distanzaScala;
	public int scala;
	
	public GameObject[] moneyTot;
	public int moneyCP; //monete al CheckPoint
	public int money;   //monete ottenute
	public int collectedMoney; //monete accumulate
	public int special;   //special ottenuti
	public int np;
	public int specialTot = 3; //special possibili
	public Text specialText;

	public Text  moneyText;
	public  int n;
	public GameObject[]   	checkPoint;

	public Suoni Sounds;

	public bool moneta;
	public float ang;
	public Transform mainCam;
	private bool correggi;
	private float passo;
	private float reload;

	public  GameObject     pausePanel;
	public  Button 			resumeButton;
	public bool cambiaVerso;

	public bool attackpad;	//control if finger is over attackButton
	public bool jumppad;	//control if finger is over jumpButton
	public bool lianajump;

	private bool dj;

	private bool audioVitt = true;

	private int moneteGame;
	private int stelleGame;

	private bool assegnaStelle = true;
	private int videoReward;
	private int stelleLivI;
	private int stelleLivF;
	private bool conto = true;

	public bool end; //control if end level
	public Text[] punteggi;

	//Punteggi
	public int tempoMax;
	public int moneteMin;
	public string suffissoMonete = "$";
	public bool freeLevel;
	public int valoreMoneta = 10;

	public Text tempoTxt;
	public Text moneteTxt;

	public GameObject[] stelle;
	public int[] stellePrese;

	public string[] varStella;

	public GameObject resultsPanel;

	public string sblocco;
	public string moneteLivello;
	
	private int k;
	    
	public int score;

	public bool death; //control if the player is dead

	public bool activeWall; //control if the player can climb a wall

	private Vector3 posizioneMorte;

	private bool bloccoP;

	public bool appari;
	private float up;

	public void Start ()
	{
		buttonPause.enabled = true;
		attackButton.active = true;
		jumpButton.active = true;
		time = forwardSpeed;
		reload = reloadTime;
		//Init	
		audioVitt = true;
		resultsPanel.active = false;
		thisTransform = GetComponent(typeof(Transform)) as Transform;
		character = GetComponent(typeof(CharacterController)) as CharacterController;
		transform.position = startPoint.position;
		velocita = PlayerPrefs.GetFloat("velocita"); 
		// The game starts frozen; Time.timeScale is set to velocita when leaving pause, so the run
		// begins only after the resume button is used.
		Time.timeScale = 0;
		
		moneteTxt.text = moneteMin + " " + suffissoMonete;
		tempoTxt.text = tempoMax + " s";
	}

	public void AttackPad(){
		attackpad = true;
	}

	public void JumpPad(){
		// dj alternates between JumpPad and DumpPad, so a touch that goes through both raises
		// jumppad twice; input is ignored while paused, finished or dead.
		if(dj == false)if(!pause)if(!end)if(!death){
				jumppad = true;
				lianajump = true;
				dj = true;
		}
	}

	public void DumpPad(){
		if(dj == true)if(!pause)if(!end)if(!death){
				dj = false;
				jumppad = true;
		}
	}
	
	public IEnumerator AudioVittoria(){
		(mainCam.gameObject.GetComponent(typeof(AudioSource)) as AudioSource).volume = 0;
		GetComponent<AudioSource>().PlayOneShot(Sounds.effects[7]);
		audioVitt = false;
		yield return new WaitForSeconds(4);
		if(PlayerPrefs.GetInt("Musica") > 0)(mainCam.gameObject.GetComponent(typeof(AudioSource)) as AudioSource).volume = 1;
	}

	public IEnumerator Capriola(){ //fai la capriola

		tempoCapriola = 0;
		animator.SetBool("Capriola", true);
		GetComponent<AudioSource>().PlayOneShot(Sounds.effects[8]);
		yield return new WaitForSeconds(0.3f);
		animator.SetBool("Capriola", false);
	}

	public void Update () {

		Sounds = GameObject.FindWithTag("Sounds").GetComponent(typeof(Suoni)) as Suoni;

	(gameObject.GetComponent(typeof(AudioSource)) as AudioSource).volume = PlayerPrefs.GetInt("Musica");		

		if(Input.GetKeyDown(KeyCode.UpArrow))versionePc = true;

		specialText.text = special + "/"+specialTot;

	if(end == true){

			buttonPause.enabled = false;

		videoReward = PlayerPrefs.GetInt("VideoReward");

			if(audioVitt == true){
				// Runs once per finish, while audioVitt is still true; AudioVittoria clears it on
				// its first step, so the coin multiplier by velocita is not applied again on later
				// frames.
				money = (int)(money * velocita);

				videoReward++;
				PlayerPrefs.SetInt("VideoReward",videoReward);

				stelleGame = PlayerPrefs.GetInt("StelleGioco");

				// The level's previously saved stars are removed from the game total here and the
				// saved values are added back below, so the total never counts this level twice.
				stelleGame-=PlayerPrefs.GetInt(varStella[0]);
				stelleGame-=PlayerPrefs.GetInt(varStella[1]);
				stelleGame-=PlayerPrefs.GetInt(varStella[2]);

				// stelleLivI holds the level's best saved star count before this run, 0 to 3; it
				// is compared with this run's count further down.
				stelleLivI+=PlayerPrefs.GetInt(varStella[0]);
				stelleLivI+=PlayerPrefs.GetInt(varStella[1]);
				stelleLivI+=PlayerPrefs.GetInt(varStella[2]);

						StartCoroutine(AudioVittoria());
		}


			animator.SetBool("Vittoria", true);
				forwardSpeed = 0;
					resultsPanel.active = true;

				//Nel pannello finale ci sono tutti i numeri, li scrive già ottenuti lì
					punteggi[0].text = money + suffissoMonete;
					punteggi[1].text = gameTime.ToString();
					punteggi[2].text = special + "/"+specialTot;

			//Stelle
					if(gameTime <= tempoMax)
					{
						stelle[0].active = true;
						stellePrese[0] = 1;
					}
					else 
						stellePrese[0] = 0;
				
					if(money >= moneteMin)
					{
						stelle[1].active = true; 
						stellePrese[1] = 1;
					}
					else 
						stellePrese[1] = 0;

					// The special star needs every special; special is reset to np on death, so
					// specials taken after the last checkpoint are lost.
					if(special == specialTot)
					{
						stelle[2].active = true; 
						stellePrese[2] = 1;
					}
					else 
						stellePrese[2] = 0;

						// The level's coin record is only replaced when beaten; the old record is
						// subtracted from the game total before the new one is added, e.g. total
						// 500, old 120, new 150 gives 530.
						if(money > PlayerPrefs.GetInt(moneteLivello) && freeLevel == false){
							moneteGame = PlayerPrefs.GetInt("MoneteGioco");
							moneteGame-=PlayerPrefs.GetInt(moneteLivello);
							PlayerPrefs.SetInt(moneteLivello,money);
							moneteGame+=money;
							PlayerPrefs.SetInt("MoneteGioco",moneteGame);
						}

						// conto limits this sum to one frame; Update keeps running while end is
						// true, and without it stelleLivF would grow every frame.
						if(conto == true){
							 stelleLivF+=stellePrese[0];
							 stelleLivF+=stellePrese[1];
							 stelleLivF+=stellePrese[2];
							 conto = false;
						}

							// Stars are only saved when this run's count beats the saved one; the
							// three flags are written together, so a better count can replace an
							// earlier set of different stars.
							if(stelleLivF > stelleLivI) {
								 PlayerPrefs.SetInt(varStella[0],stellePrese[0]);
								 PlayerPrefs.SetInt(varStella[1],stellePrese[1]);
								 PlayerPrefs.SetInt(varStella[2],stellePrese[2]);
								 PlayerPrefs.SetInt(sblocco,1);
							}

							// The game star total is written once per finish, after the per-level
							// stars may have been updated above.
							if(assegnaStelle == true){
								assegnaStelle = false;
								stelleGame+=PlayerPrefs.GetInt(varStella[0]);
								stelleGame+=PlayerPrefs.GetInt(varStella[1]);
								stelleGame+=PlayerPrefs.GetInt(varStella[2]);
								PlayerPrefs.SetInt("StelleGioco",stelleGame);
							}

	}
		else{
		// The clock only advances while the level is not finished, so the time shown in the
		// results stays fixed.
		inGameTime += Time.deltaTime;
		gameTime = (int)inGameTime;
		}
		
		if(moneta == true){
			moneta = false;
			GetComponent<AudioSource>().PlayOneShot(Sounds.effects[0]);
		}

		//Controllo se il giocatore si sta spostando lungo l'asse z o su tale asse ha spostamenti
		if(transform.position.z != 0 && scalata == false && cambiaVerso == false)
		{
			// Pulls the player back onto z = 0: inside ±0.2 it snaps, outside it moves 5 units per
			// second toward zero. Skipped while on a ladder or when the axis is turned.
			if(transform.position.z < .2f && transform.position.z > -.2f) //Se ci si sposta di meno di .2 è quasi sull'asse
			{
				Vector3 pos = transform.position;
				pos.z = 0; //Si riporta, dunque, a zero
				transform.position = pos;
			}
			else if(transform.position.z >= .2f) //Se si è spostati di 0.2 o più verso l'alto
			{
				Vector3 pos = transform.position;
				pos.z -= Time.deltaTime * 5; //Si riporta verso il basso di nuovo
				transform.position = pos;
			}
			else if(transform.position.z <= .2F) //Se si è spostati di 0.2 o più verso il basso
			{
				Vector3 pos = transform.position;
				pos.z += Time.deltaTime * 5; //Si fa andare di nuovo verso l'alto
				transform.position = pos;
			}
		}

		moneyText.text = money + " " + suffissoMonete;
		timeText.text = gameTime + " s";

		// inGameTime is a float, so the division at time zero gives infinity or NaN rather than an
		// exception; the int cast of that is not a meaningful score.
		score = (int) (money / inGameTime*1000);

		moneteTxt.text = moneteMin + " " + suffissoMonete;
		tempoTxt.text = tempoMax + " s";

		Vector3 dir;

		//Scegliere se il gioco è normalmente in verticale o laterale
		if(cambiaVerso == false)
		{
			// Speed is reapplied each frame along x, or along z when cambiaVerso is set; direction
			// flips the sign.
			dir = Vector3.right * forwardSpeed * direction;
			Vector3 rot = grafica.transform.localEulerAngles;
			rot.y = 180;
			grafica.transform.localEulerAngles = rot;
		}
		else 
		{
			dir = Vector3.forward * forwardSpeed * direction;
			Vector3 rot = grafica.transform.localEulerAngles;
			rot.y = 90;
			grafica.transform.localEulerAngles = rot;
		}
				// reload counts up to reloadTime and is capped there, so a shot is possible as
				// soon as input arrives; firing resets it to 0.
				if(scalata == false) if(nuoto == false) if(reload >= reloadTime)//quando il bazooka è pronto
		{
			reload = reloadTime;
					if((attackpad && versionePc == false)||(Input.GetKey(KeyCode.Space) && versionePc == true))if(!pause)if(!end)if(!death){ //quando premi attackPad o premi la barra spaziatrice
						GameObject obj;
						obj = Instantiate (throwObj[0], throwPoint.position, throwPoint.rotation) as GameObject;
						obj.GetComponent<Rigidbody>().AddForce((cambiaVerso ? Vector3.forward : Vector3.right) * bulletSpeed * direction);
						GetComponent<AudioSource>().PlayOneShot(Sounds.effects[6]);
						reload = 0;
				}
		}
		else reload += Time.deltaTime;

		//piccolo delay per modificare l'audio del passo
		if(passo == 0 && character.isGrounded && end == false)passo = 0.001f;
		else if(passo != 0 && character.isGrounded && end == false)
		{
			passo += Time.deltaTime;
			if(passo >= .2f)
			{
				passo = 0;
			}
		}

		if(scalata == false){ //se non è attivato il ciclo di scala
		
		if(character.isGrounded || wall){ //se tocca il terreno o il muro
	
			// A roll is played on landing after more than 1.6 s in the air; tempoCapriola is reset
			// by every jump so short hops do not trigger it.
			if(tempoCapriola > 1.6f)StartCoroutine(Capriola());
				
			inAirMultiplier = 1; //velocità normale
			
				animator.SetBool("jump", false); //disattiva animazione del salto
				animator.SetBool("Djump", false);//disattiva animazione del doppio salto

			if(timer)
			{
				// On a downRoad, speed grows by 2 per second from its current value up to 12;
				// forwardSpeed follows time each frame.
				time += Time.deltaTime*2; //Il tempo che fa per tornare a andare più veloce
				forwardSpeed = time; //Se hai corso abbastanza sale la velocità
				
				if(time >= 12)
				{
					time = 12;
					
				}
			}

				doubleJump = false; //non può fare il doppio salo nel frattempo
				jump = false; //non può fare il salto
			
			// canJump is only rearmed once the jump input is released, so holding the button does
			// not chain jumps; touching a wall blocks it.
			if((jumppad == false && versionePc == false) || (Input.GetKeyDown(KeyCode.UpArrow) == false && versionePc == true))if(wall == false)canJump = true;
			
			if((canJump == true && jumppad == true && versionePc == false) ||(Input.GetKeyDown(KeyCode.UpArrow) && versionePc == true))
			{
				if(wall == false)
				{
					jump = true; //attivo il salto
					jumppad = false;//disattivo il salto solo applicabile quando il pulsante è appena stato premuto
					canJump = false;
					wall = false; //sono al terreno quindi non posso essere su un muro
					animator.SetBool("jump", true); //attivo l'animazione del salto
				
				tempoCapriola = 0;
		}	}
				
				if(jump && wall == false) //se ho saltato e non mi sono attaccato ai muri li salgo
				{
					inAirMultiplier = .2f; //rallento la velocità in aria quando salti
					GetComponent<AudioSource>().PlayOneShot(Sounds.effects[2]); //suono di quando il personaggio salta
					velocity = character.velocity; //assegno la velocità generale a velocity
					velocity.y = jumpSpeed; // la velocità su asse y sarà la velocità di salto
				}
				else if(wall) //se mi sono attaccato al muro
				{
					Salto(); //funzione di salto a parte
				}
				
			}
			else //se non si è toccato il terreno, cioè appeso al muro o in aria
			{
			//doppio salto
			if(jump && jumppad == false && versionePc == false || jump && Input.GetKeyDown(KeyCode.UpArrow) == false && versionePc == true)
				{ //se ho già saltato e non premo il salto posso fare il doppio salto
					if(wall == false) doubleJump = true;
				}
			if(doubleJump && jumppad == true && versionePc == false || doubleJump && Input.GetKeyDown(KeyCode.UpArrow) && versionePc == true) 
				{ //se non sono a terra e ho già saltato faccio il doppio salto
					
					if(wall == false)
					{
						jumppad = false;//prima aveva attivato il salto
						tempoCapriola = 0;
						inAirMultiplier = .2f; //mi rallento
						animator.SetBool("Djump", true); //attivo il doppio salto
						GetComponent<AudioSource>().PlayOneShot(Sounds.effects[3]); //suono 

						velocity = character.velocity; 
						velocity.y = jumpSpeed;
					
						doubleJump = false;//il doppio salto è stato usato
						jump = false; //e il salto è false per non fare altro
					
				}	}
				
				//velocita in caduta
				velocity.y += Physics.gravity.y * Time.deltaTime * flySpeed; //velocità in caduta
				
				tempoCapriola += Time.deltaTime;
				
				//ridefinizione della velocità in x durante i salti
				dir.x *= inAirMultiplier;
			}
			
		}
		else //è attivo il ciclo della scala
		{
			//sposta verso destra
			if((jumppad == true && versionePc == false || Input.GetKeyDown(KeyCode.UpArrow) && versionePc == true) && scala != 1)//quando premo jump e non è al estremo della scala
			{
				jumppad = false;
				Vector3 pos = transform.position;
				pos.x += distanzaScala; //sposta verso la x verso destra
				transform.position = pos;
				scala--; //decremento il valore che mette il personaggio al centro della scala
			}
			else if(attackpad && versionePc == false || Input.GetKeyDown(KeyCode.Space) && versionePc == true) //quando premo attack
			{
				if(scala != 3) //se non è al'estremo
				{
					attackpad = false;
					Vector3 pos = transform.position;
					pos.x -= distanzaScala; //sposta verso sinistra su asse x
					transform.position = pos;
					scala++; //accresco nelle posizioni
				}
			}
			
			inAirMultiplier = .2f; //si rallenta la velocità
			velocity = character.velocity;
			velocity.y = jumpSpeed;
		}
		
		if(fly)
		{
			if(jumppad == true && versionePc == false || Input.GetKey(KeyCode.UpArrow) && versionePc == true) //quando premi saliha
			{
				jumppad = false;
				inAirMultiplier = .2f;
				velocity = character.velocity; //velocità generale quindi è rallentata la caduta per asse y
				velocity.y = jumpSpeed; //si conserva quindi la velocitàdi salita
				
				gravityMultipler -= Time.deltaTime *3; //gravità
				// Holding up while flying lowers gravityMultipler to at least -1.2, so gravity
				// times (m + 1) turns into a lift; releasing raises it to 0.05.
				if(gravityMultipler <= -1.2f) gravityMultipler = -1.2f; //gravità minima
			}
			else
			{
				animator.SetBool("jump", false);
				animator.SetBool("Djump", false);
				
				gravityMultipler += Time.deltaTime*2;
				if(gravityMultipler >= .05f) gravityMultipler = .05f;
			}
		}
		
		if(fly) velocity.x = 1;
		
		dir += velocity; //dir è la direzione  dove sta andando lo sprite
		dir += (Physics.gravity * (gravityMultipler + 1)); //influenza della gravità
		// The total is a per-second velocity, so it is scaled by deltaTime only once, just before
		// Move.
		dir *= Time.deltaTime;	//ottimizzazione

		//Sposta secondo il controller
		if(nuoto == true && attackpad == false && Input.GetKey(KeyCode.Space) == false)character.Move(dir); //Se non ti muovi la gravità ti tira verso il basso
		else if(nuoto == false) character.Move(dir);
		
		//Controllo se si è fermati
		if(character.isGrounded) velocity = Vector3.zero;

	// Landing while flying counts as failing: the player goes back to the restart point and loses
	// the coins taken since the checkpoint.
	if(character.isGrounded == true && fly == true){ //quando si è sotto il castello ritorni molto indietro
		transform.position = restartPoint.position; //se sei a terra ritorni indietro
		direction = 1; //guardi dal verso corretto dopo essere tornato
		Monete(); //fai il meccanismo delle monete non assegnate
	}
		
		if((resumeButton.GetComponent(typeof(button)) as button).enabled == true && pause == true) //uscire dalla pausa premendo resume
		{					//non sapevo quando fare il controllo di pausa quindi la faccio a fine update
			pause = false;
			pausePanel.active = false;
			Time.timeScale = velocita;
			 buttonPause.enabled = true;
			 	(resumeButton.GetComponent(typeof(button)) as button).enabled = false;
		}
		
		// Touch flags last one frame; they are cleared here after all uses, so a press that was
		// not consumed is dropped.
		jumppad = false;
		attackpad = false;

		// While a death animation runs, the player is pinned to where it died, after the
		// controller has moved it.
		if(bloccoP == true)BloccoPlayer();

	}

	public void Pausa(){
		if(pause == false){ //se preme pausa
			Time.timeScale = 0;
			pause = true;
			pausePanel.active = true;
			buttonPause.enabled = false;
		}
	}
	
	public void Salto(){ //quando sei attaccato ad un muro ti togli dallo strapiombo
		velocity.y = velocitaArrampicata; //indietreggi fortemente all'indietro
		inAirMultiplier = .005f;
	}

	public IEnumerator OnTriggerEnter (Collider coll){

	        if(coll.tag == "180°pf") //cambio posizione dopo aver girato sullo sprite
			{
				direction *= -1;
				Vector3 rot = transform.eulerAngles;
				rot.y = transform.eulerAngles.y + 180;
				transform.eulerAngles = rot;
			}
			else if(coll.tag == "180°lock") //cambio posizione dopo aver girato sullo sprite dopo però è blocca la camera per far vedere un boss
			{
				direction *= -1;
				Vector3 rot = transform.eulerAngles;
				rot.y = transform.eulerAngles.y + 180;
				transform.eulerAngles = rot;
				camFollow.locking = true;
			}

			else if(coll.tag == "180°end") //cambio posizione dopo aver girato sullo sprite dopo però è sblocca la camera dopo un boss
			{
				direction *= -1;
				Vector3 rot = transform.eulerAngles;
				rot.y = transform.eulerAngles.y + 180;
				transform.eulerAngles = rot;
				camFollow.locking = false;
			}

			else if(coll.tag == "deathZone" && death == false && respawn == false) //hai toccato la deathzone
			{
					// Specials return to the count saved at the last checkpoint.
					special = np;

				posizioneMorte = transform.position;

				death = true;

				activeWall = false;
				animator.SetBool("Arrampicata", false);
				respawn = true ;
				jump = false;
				Monete();
				tempoCapriola = 0;
				forwardSpeed = 0;
				GetComponent<AudioSource>().PlayOneShot(Sounds.effects[9]);
				// Deaths above y = -4 play the fall animation for 2 s; lower ones play the lava
				// animation for 1.5 s.
				if(transform.position.y > -4) //se c'è il burrone
				{
					forwardSpeed = 0;
					bloccoP = true;
					animator.SetBool("Morte", true);
					yield return new WaitForSeconds(2);
					bloccoP = false;
					animator.SetBool("Morte", false);
				}
				else //se c'è la lava
				{
					forwardSpeed = 0;
					bloccoP = true;
					animator.SetBool("MorteLava", true);
					yield return new WaitForSeconds(1.5F);
					bloccoP = false;
					animator.SetBool("MorteLava", false);
				
				}
				forwardSpeed = 0;
				death = false;
				transform.position = restartPoint.position; //toglie e rimette nel punto di ricomparsa

					
					tempoCapriola = 0;
					velocity = Vector3.zero;
					inAirMultiplier = .2f;
				
				
				yield return new WaitForSeconds(.2F);
				forwardSpeed = 0;
				yield return new WaitForSeconds(0.2f);
				
				death = false;
				// Speed returns at a fixed 5 after respawn, no matter what it was before dying,
				// and the player faces direction 1 again.
				forwardSpeed = 5;
				
				respawn = false;
				velocity = Vector3.zero;
				direction = 1;
				
			}
			
			else if(coll.tag == "checkPoint") //quando tocca un nuovo checkpoint
			{
				np = special;

				GetComponent<AudioSource>().PlayOneShot(Sounds.effects[1]);
				// Checkpoints are used in array order through n; each one disables its collider so
				// it counts once. Touching more than checkPoint holds would go past the end of the
				// array.
				restartPoint.position = checkPoint[n].transform.position; //salva la nuova posizione in cui tornare dopo essere morto
				// moneyCP is the coin count Monete rolls back to on death.
				moneyCP = collectedMoney; //salva le monete raccolte
				(checkPoint[n].GetComponent(typeof(BoxCollider)) as BoxCollider).enabled = false; //dopo aver toccato il primo checkpoint lo disattivi per evitar errori
				n++; //aumenta i restart point nella lista
				
			}
			else if(coll.tag == "wallA" && activeWall == false && death == false)//quando tocchi un muro
			{
				activeWall = true;
				
				tempoCapriola = 0;
			}
			else if(coll.tag == "cambioVerso")//Quando tocchi una zona dove ti appari dietro o davanti per evitare un nemico (solo se gioco on-rail)
			{
				if(cambiaVerso == false)
				{
					cambiaVerso = true;
				}
				else cambiaVerso = false;
			}
			else if(coll.tag == "scalata")//quando tocchi l'inizio della scala
			{
				scalata = true; //il player sta facendo la scalata
				scala = 2;//e si sposterà al centro di essa
			}
			else if(coll.tag == "downRoad")//quando siete fuori dal campo e sola opartendo da zero
			{
				timer = true;
			}
			else if(coll.tag == "upRoad") //quando siete in cammino
			{
				jumpSpeed = 17;
			}
			else if(coll.tag == "Finish")//a fine percorso
			{
				end = true; //siete la fine percorso
				buttonPause.enabled = true;
			}

			
			else if(coll.tag == "teletrasporto")//zone di teleport rapido
			{
				//camera ti segue al'istante
				Vector3 camPos = mainCam.position;
				camPos.x = restartPoint.position.x + 1.5F;
				mainCam.position = camPos;
				Vector3 pos = transform.position;
				pos.x = restartPoint.position.x;
				transform.position = pos;
				
			}
			
			else if(coll.tag == "appari")//zone di comparsa nemica
			{
				appari = true;
			}
	}

	public void BloccoPlayer(){
		transform.position = posizioneMorte;
	}

	public void Monete(){ //se durante un livello muori le monete prese vengono scalate
					// Each coin lost since the checkpoint removes valoreMoneta from money, e.g. 3
					// coins at 10 remove 30.
					money -= (collectedMoney - moneyCP) * valoreMoneta;
					collectedMoney = moneyCP;
	}
					
    public void OnTriggerStay(Collider coll)
    {
		// up is a short cooldown of about 0.1 s shared by both blocks below; a value of exactly 0
		// means ready.
		if(coll.tag == "wall" && up == 0 && character.isGrounded == false && death == false){ 
			up = 0.001f;
		}else{ 
			up += Time.deltaTime;
			if(up >= .1f){
	
				up = 0;
			}
		}

    	if(coll.tag == "wall" && activeWall == true && death == false) //quando tocco un muro, sono attivo e rallento attacco attivo e impedisco di saltare o mi muovere verso l'alto 
			{
				animator.SetBool("Arrampicata", true);
				forwardSpeed = 2;
				wall = true;
				canJump = false;
			}

			// The ladder sound plays at most once each cooldown while staying in the zone.
			if(coll.tag == "scalata" && up == 0){ //quando sono in una zona di scalata
				up = 0.001f;
				GetComponent<AudioSource>().PlayOneShot(Sounds.effects[4]);
			}else{//il tempo per scalare
			up += Time.deltaTime;
				if(up >= .1f){//il tempo per gli audio
					up = 0;
					
				}
				}
	    }
		
    public IEnumerator OnTriggerExit(Collider coll)
    {
    	if(coll.tag == "wall")//quando non tocco più i muri
			{
				wall = false;
				canJump = true;
				animator.SetBool("Arrampicata", false);
				activeWall = false;
				forwardSpeed = 5;
			}
		else if(coll.tag == "scalata")//quando esco dalla scala
			{
				scalata = false;
			}
			else if(coll.tag == "downRoad") //quando esco dal percorso 1
			{
				timer = false;
				// Leaving a downRoad launches the player with a jump, keeps two thirds of
				// horizontal speed, resets the run boost to 5, and arms the double jump after 0.1
				// s.
				jumppad = true;
				velocity.x = character.velocity.x / 1.5f;
				velocity.y = jumpSpeed;
				time = 5;
				forwardSpeed = 5;
				yield return new WaitForSeconds(.1f);
				doubleJump = true;
				
			}
			else if(coll.tag == "upRoad") //quando esco dal percorso 2
			{
				jumpSpeed = 15;
			}
	
    }
}
