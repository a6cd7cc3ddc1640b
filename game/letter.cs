/*
 * Drives one letter tile. On start it rolls a weighted random letter, shows the matching texture
 * and spends one Box from PlayerPrefs. While the primary button is held, touching a "ball"-tagged
 * collider appends the letter to the "Finish" text once and may award a coin. The same touch hides
 * the tile, turns it into a tumbling solid body and shows two colored pieces. Tiles that fall
 * below y = -10 are destroyed, and Main fills the letter table and palette that the rolls and
 * slices read.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections.Generic;

[System.Serializable]
public class letter : MonoBehaviour
{
	/// <summary>
	/// Holds "a" until Start rolls a letter; the entries Main stores are uppercase, so Start's
	/// check only passes on this default.
	/// </summary>
	public string currentLetter = "a";
	public Texture[] LetterBox;
	/// <summary>
	/// Main fills indexes 0 to 25, and LetterSelection reads them by fixed index.
	/// </summary>
	public Array LetterArray = new Array();
	/// <summary>
	/// Written by LetterSelection in every branch, then copied into currentLetter by Start.
	/// </summary>
	string pinLetter = string.Empty;
	/// <summary>
	/// Used as a flag, 1 while the primary button is held and 0 after release.
	/// </summary>
	float mouseHeld;
	public AudioClip boardSound;
	public AudioClip coinSound;
	public float volume;
	public GameObject tile1;
	public GameObject tile2;
	public GameObject coin;
	/// <summary>
	/// Set to 1 after the first slice of this tile.
	/// </summary>
	int sliced;
	public List<Color> colorsList = new List<Color>();
	public virtual void Start()
	{
		// Start ignores the returned string and copies pinLetter instead, which holds the same
		// value.
		if (currentLetter == "a")
		{
			LetterSelection();
			currentLetter = pinLetter;
		}
	}
	public virtual string LetterSelection()
	{
		// The int overload returns 0 to 1429, stored as a float. Each band below starts at its
		// lower boundary, so every value matches exactly one band.
		float pin = UnityEngine.Random.Range(0, 1430);
		if (pin < 171)
		{
			letter target = this;
			// This band spans 0 to 170, 171 of 1430 outcomes or about 12%, the widest band; it
			// picks index 4, which Main sets to "E".
			object entry = LetterArray[4];
			// Array holds plain objects, so a non-string entry is coerced to string before the
			// cast; every band repeats this step.
			if (!(entry is string))
			{
				entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
			}
			target.pinLetter = (string) entry;
			((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[4];
		}
		else
		{
			// This band covers 171 to 300, which is 130 outcomes, about 9%. Each later band gets a
			// narrower slice.
			if ((pin >= 171 && pin < 301))
			{
				letter target = this;
				// Picks index 19, "T", and the texture at the same index, so LetterBox must line
				// up with LetterArray index for index.
				object entry = LetterArray[19];
				if (!(entry is string))
				{
					entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
				}
				target.pinLetter = (string) entry;
				((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[19];
			}
			else
			{
				if ((pin >= 301 && pin < 417))
				{
					letter target = this;
					// This band spans 301 to 416, 116 outcomes, and picks index 0, "A".
					object entry = LetterArray[0];
					if (!(entry is string))
					{
						entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
					}
					target.pinLetter = (string) entry;
					((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[0];
				}
				else
				{
					if ((pin >= 417 && pin < 527))
					{
						letter target = this;
						// This band spans 417 to 526, 110 outcomes, and picks index 14, "O".
						object entry = LetterArray[14];
						if (!(entry is string))
						{
							entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
						}
						target.pinLetter = (string) entry;
						((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[14];
					}
					else
					{
						if ((pin >= 527 && pin < 631))
						{
							letter target = this;
							// This band spans 527 to 630, 104 outcomes, and picks index 8, "I".
							object entry = LetterArray[8];
							if (!(entry is string))
							{
								entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
							}
							target.pinLetter = (string) entry;
							((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[8];
						}
						else
						{
							if ((pin >= 631 && pin < 730))
							{
								letter target = this;
								// This band spans 631 to 729, 99 outcomes, and picks index 13,
								// "N".
								object entry = LetterArray[13];
								if (!(entry is string))
								{
									entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
								}
								target.pinLetter = (string) entry;
								((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[13];
							}
							else
							{
								if ((pin >= 730 && pin < 820))
								{
									letter target = this;
									// This band spans 730 to 819, 90 outcomes, and picks index 18,
									// "S".
									object entry = LetterArray[18];
									if (!(entry is string))
									{
										entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
									}
									target.pinLetter = (string) entry;
									((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[18];
								}
								else
								{
									if ((pin >= 820 && pin < 906))
									{
										letter target = this;
										// This band spans 820 to 905, 86 outcomes, and picks index
										// 17, "R".
										object entry = LetterArray[17];
										if (!(entry is string))
										{
											entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
										}
										target.pinLetter = (string) entry;
										((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[17];
									}
									else
									{
										if ((pin >= 906 && pin < 990))
										{
											letter target = this;
											// This band spans 906 to 989, 84 outcomes, and picks
											// index 7, "H".
											object entry = LetterArray[7];
											if (!(entry is string))
											{
												entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
											}
											target.pinLetter = (string) entry;
											((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[7];
										}
										else
										{
											if ((pin >= 990 && pin < 1051))
											{
												letter target = this;
												// This band spans 990 to 1050, 61 outcomes, and
												// picks index 3, "D".
												object entry = LetterArray[3];
												if (!(entry is string))
												{
													entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
												}
												target.pinLetter = (string) entry;
												((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[3];
											}
											else
											{
												if ((pin >= 1051 && pin < 1108))
												{
													letter target = this;
													// This band spans 1051 to 1107, 57 outcomes, and
													// picks index 11, "L".
													object entry = LetterArray[11];
													if (!(entry is string))
													{
														entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
													}
													target.pinLetter = (string) entry;
													((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[11];
												}
												else
												{
													if ((pin >= 1108 && pin < 1149))
													{
														letter target = this;
														// This band spans 1108 to 1148, 41 outcomes, and
														// picks index 20, "U".
														object entry = LetterArray[20];
														if (!(entry is string))
														{
															entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
														}
														target.pinLetter = (string) entry;
														((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[20];
													}
													else
													{
														if ((pin >= 1149 && pin < 1188))
														{
															letter target = this;
															// This band spans 1149 to 1187, 39 outcomes, and
															// picks index 2, "C".
															object entry = LetterArray[2];
															if (!(entry is string))
															{
																entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
															}
															target.pinLetter = (string) entry;
															((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[2];
														}
														else
														{
															if ((pin >= 1188 && pin < 1225))
															{
																letter target = this;
																// This band spans 1188 to 1224, 37 outcomes, and
																// picks index 12, "M".
																object entry = LetterArray[12];
																if (!(entry is string))
																{
																	entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
																}
																target.pinLetter = (string) entry;
																((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[12];
															}
															else
															{
																if ((pin >= 1225 && pin < 1258))
																{
																	letter target = this;
																	// This band spans 1225 to 1257, 33 outcomes, and
																	// picks index 5, "F".
																	object entry = LetterArray[5];
																	if (!(entry is string))
																	{
																		entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
																	}
																	target.pinLetter = (string) entry;
																	((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[5];
																}
																else
																{
																	if ((pin >= 1258 && pin < 1288))
																	{
																		letter target = this;
																		// This band spans 1258 to 1287, 30 outcomes, and
																		// picks index 24, "Y".
																		object entry = LetterArray[24];
																		if (!(entry is string))
																		{
																			entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
																		}
																		target.pinLetter = (string) entry;
																		((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[24];
																	}
																	else
																	{
																		if ((pin >= 1288 && pin < 1318))
																		{
																			letter target = this;
																			// This band spans 1288 to 1317, also 30 outcomes,
																			// and picks index 22, "W".
																			object entry = LetterArray[22];
																			if (!(entry is string))
																			{
																				entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
																			}
																			target.pinLetter = (string) entry;
																			((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[22];
																		}
																		else
																		{
																			if ((pin >= 1318 && pin < 1347))
																			{
																				letter target = this;
																				// This band spans 1318 to 1346, 29 outcomes, and
																				// picks index 6, "G".
																				object entry = LetterArray[6];
																				if (!(entry is string))
																				{
																					entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
																				}
																				target.pinLetter = (string) entry;
																				((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[6];
																			}
																			else
																			{
																				if ((pin >= 1347 && pin < 1373))
																				{
																					letter target = this;
																					// This band spans 1347 to 1372, 26 outcomes, and
																					// picks index 15, "P".
																					object entry = LetterArray[15];
																					if (!(entry is string))
																					{
																						entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
																					}
																					target.pinLetter = (string) entry;
																					((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[15];
																				}
																				else
																				{
																					if ((pin >= 1373 && pin < 1394))
																					{
																						letter target = this;
																						// This band spans 1373 to 1393, 21 outcomes, and
																						// picks index 1, "B".
																						object entry = LetterArray[1];
																						if (!(entry is string))
																						{
																							entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
																						}
																						target.pinLetter = (string) entry;
																						((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[1];
																					}
																					else
																					{
																						if ((pin >= 1394 && pin < 1410))
																						{
																							letter target = this;
																							// This band spans 1394 to 1409, 16 outcomes, and
																							// picks index 21, "V".
																							object entry = LetterArray[21];
																							if (!(entry is string))
																							{
																								entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
																							}
																							target.pinLetter = (string) entry;
																							((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[21];
																						}
																						else
																						{
																							if ((pin >= 1410 && pin < 1420))
																							{
																								letter target = this;
																								// This band spans 1410 to 1419, 10 outcomes, and
																								// picks index 10, "K".
																								object entry = LetterArray[10];
																								if (!(entry is string))
																								{
																									entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
																								}
																								target.pinLetter = (string) entry;
																								((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[10];
																							}
																							else
																							{
																								// This band matches 1420 to 1422, so 3 of 1430
																								// outcomes.
																								if ((pin >= 1420 && pin < 1423))
																								{
																									letter target = this;
																									// Picks index 23, "X", with a chance of about 0.2%.
																									object entry = LetterArray[23];
																									if (!(entry is string))
																									{
																										entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
																									}
																									target.pinLetter = (string) entry;
																									((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[23];
																								}
																								else
																								{
																									// This band matches 1423 and 1424, so 2 of 1430
																									// outcomes.
																									if ((pin >= 1423 && pin < 1425))
																									{
																										letter target = this;
																										// Picks index 16, "Q", which ties with "J" as the
																										// rarest letter at about 0.14%.
																										object entry = LetterArray[16];
																										if (!(entry is string))
																										{
																											entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
																										}
																										target.pinLetter = (string) entry;
																										((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[16];
																									}
																									else
																									{
																										// This band matches 1425 and 1426, 2 outcomes.
																										if ((pin >= 1425 && pin < 1427))
																										{
																											letter target = this;
																											// Picks index 9, "J".
																											object entry = LetterArray[9];
																											if (!(entry is string))
																											{
																												entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
																											}
																											target.pinLetter = (string) entry;
																											((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[9];
																										}
																										else
																										{
																											// This band matches 1427 to 1429, the last values
																											// the roll can produce.
																											if ((pin >= 1427 && pin < 1430))
																											{
																												letter target = this;
																												// Picks index 25, "Z", 3 outcomes.
																												object entry = LetterArray[25];
																												if (!(entry is string))
																												{
																													entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
																												}
																												target.pinLetter = (string) entry;
																												((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[25];
																											}
																											else
																											{
																												// No roll reaches this; it gives the same letter as
																												// the 990 to 1050 band.
																												letter target = this;
																												object entry = LetterArray[3];
																												if (!(entry is string))
																												{
																													entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string));
																												}
																												target.pinLetter = (string) entry;
																												((Component)this).GetComponent<Renderer>().material.mainTexture = LetterBox[3];
																											}
																										}
																									}
																								}
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// Every roll spends one Box, then the MachinePop on the "Machine"-tagged object refreshes
		// its label and, on an exact 0, resets playNow and reloads. For example, Box 1 becomes 0
		// and ends the round.
		PlayerPrefs.SetInt("Box", (PlayerPrefs.GetInt("Box") - 1));
		((MachinePop) GameObject.FindGameObjectWithTag("Machine").GetComponent(typeof(MachinePop))).checkBox();
		return pinLetter;
	}
	/// <summary>
	/// mouseHeld records whether the primary button is held, so a trigger hit only counts as a slice
	/// during a drag.
	/// </summary>
	public virtual void  Update()
	{
		if (Input.GetMouseButton(0))
		{
			mouseHeld = 1;
		}
		if (Input.GetMouseButtonUp(0))
		{
			mouseHeld = 0;
		}
		// The test is strict, so an object at exactly y = -10, the height Pop spawns boxes at, is
		// not removed on its first frame.
		if (((Component)this).transform.position.y < -10)
		{
			Object.Destroy(((Component)this).gameObject);
		}
	}
	public virtual void OnTriggerEnter(Collider  other)
	{
		// A touch while the button is released does nothing, so tiles the pointer passes over
		// without a drag stay intact.
		if (mouseHeld == 1 && other.tag == "ball")
		{
			// sliced makes each tile add its letter and roll for a coin only once, even if the
			// trigger fires again.
			if (sliced == 0)
			{
				((UnityEngine.UI.Text) GameObject.FindGameObjectWithTag("Finish").GetComponent(typeof(UnityEngine.UI.Text))).text = Boo.Lang.Runtime.RuntimeServices.op_Addition(((UnityEngine.UI.Text) GameObject.FindGameObjectWithTag("Finish").GetComponent(typeof(UnityEngine.UI.Text))).text, currentLetter);
				// Random.value lies between 0 and 1, so a coin drops on about one slice in ten,
				// and it is saved to Coins at once.
				if (Random.value > 0.9f)
				{
					coin.SetActive(true);
					((Rigidbody) coin.GetComponent(typeof(Rigidbody))).AddForce(0, 33, 0, UnityEngine.ForceMode.Impulse);
					PlayerPrefs.SetInt("Coins", (PlayerPrefs.GetInt("Coins") + 1));
					AudioSource.PlayClipAtPoint(coinSound, ((Component)this).transform.position, 1);
				}
				sliced = 1;
			}
			((Component)this).GetComponent<Renderer>().enabled = false;
			((Component)this).gameObject.GetComponent<Rigidbody>().isKinematic = false;
			((Component)this).gameObject.GetComponent<Collider>().isTrigger = false;
			// Each piece gets its own color; the int Random.Range excludes Count, so the index
			// stays within colorsList, which must not be empty.
			tile1.GetComponent<Renderer>().material.color = colorsList[Random.Range(0, colorsList.Count)];
			tile2.GetComponent<Renderer>().material.color = colorsList[Random.Range(0, colorsList.Count)];
			tile1.SetActive(true);
			tile2.SetActive(true);
			((Component)this).gameObject.GetComponent<Rigidbody>().AddForce(Random.Range(-2, 2), Random.Range(-2, 2), Random.Range(-3, 3), UnityEngine.ForceMode.Impulse);
			// The impulse just above uses int ranges, so x and y fall in -2 to 1 and z in -3 to 2;
			// it and this sound repeat on each qualifying touch.
			AudioSource.PlayClipAtPoint(boardSound, ((Component)this).transform.position, 1);
		}
	}
	/// <summary>
	/// Picks uniformly among the colorsList entries, so with Main's seven colors each has a 1 in 7
	/// chance.
	/// </summary>
	public virtual void changeColor()
	{
		((Component)this).gameObject.GetComponent<Renderer>().material.color = colorsList[Random.Range(0, colorsList.Count)];
	}
	/// <summary>
	/// Fills the letter table and the palette; LetterSelection reads these entries by index, so
	/// they need to be filled before a roll.
	/// </summary>
	public virtual void Main()
	{
		{
			// Index order follows the alphabet, and the fixed band indexes in LetterSelection
			// depend on it.
			LetterArray[0] = (object) "A";
			LetterArray[1] = (object) "B";
			LetterArray[2] = (object) "C";
			LetterArray[3] = (object) "D";
			LetterArray[4] = (object) "E";
			LetterArray[5] = (object) "F";
			LetterArray[6] = (object) "G";
			LetterArray[7] = (object) "H";
			LetterArray[8] = (object) "I";
			LetterArray[9] = (object) "J";
			LetterArray[10] = (object) "K";
			LetterArray[11] = (object) "L";
			LetterArray[12] = (object) "M";
			LetterArray[13] = (object) "N";
			LetterArray[14] = (object) "O";
			LetterArray[15] = (object) "P";
			LetterArray[16] = (object) "Q";
			LetterArray[17] = (object) "R";
			LetterArray[18] = (object) "S";
			LetterArray[19] = (object) "T";
			LetterArray[20] = (object) "U";
			LetterArray[21] = (object) "V";
			LetterArray[22] = (object) "W";
			LetterArray[23] = (object) "X";
			LetterArray[24] = (object) "Y";
			LetterArray[25] = (object) "Z";
			// Add appends, so each call of Main adds seven more entries after any already present.
			colorsList.Add(Color.blue);
			colorsList.Add(Color.cyan);
			colorsList.Add(Color.green);
			colorsList.Add(Color.magenta);
			colorsList.Add(Color.red);
			colorsList.Add(Color.white);
			colorsList.Add(Color.yellow);
		}
	}
}
