/*
 * Builds and drives a snake made of sprite cubes kept in one list, with index 0 as the tail and
 * the last index as the head. Start creates a container from GroupWordsIngles6, and CreateSnake
 * fills the list and sets create. After that, Update drags each body cube to sit one scale-length
 * behind the cube ahead of it and turns it toward that cube. The head carries
 * HeadFollowLineControllerIngles6 and a star effect that Update keeps on it; the other cubes carry
 * SnakeBodyIngles6. AnimationEatSnake, HacerColaIntocable and DestroyAll run timed LeanTween
 * sequences and coroutines over the same list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ControllerSnakeIngles6 : MonoBehaviour {
    /// <summary>
    /// Stays false until CreateSnake has filled the list, so Update does not link cubes before
    /// then.
    /// </summary>
    private bool create = false;
    public GameObject GroupWordsIngles6;
    GameObject wordgo;
    GameObject cube;
    Vector2 distancebox = new Vector2(0.2f, 0);
    public Sprite[] letrisSprite;
    public GameObject geAnswerLevel1;
    public LevelControllerIngles6 lvl1Ingles6;
    /// <summary>
    /// Ordered tail first and head last; Update, the sorting orders, the tail flag and AddBodySnake
    /// all rely on this order.
    /// </summary>
    private List<GameObject> cubes = new List<GameObject>();
    public int minStartSnake = 4;
    public GameObject EfectoEstrellaPrefab;
    private GameObject EfectoEstrella;
    private GameObject Cabeza;
    void Start() {
        wordgo = Instantiate(GroupWordsIngles6) as GameObject;
        if(lvl1Ingles6 != null) {
            wordgo.transform.parent = lvl1Ingles6.transform;
        }
        CreateSnake();
    }

    // Update is called once per frame
    void Update() {
        if(create) {
            // Walks from head to tail so each cube is placed against the already-moved cube ahead
            // of it; the head at the last index is only the anchor and is not moved here.
            for(int i = cubes.Count - 1; i > -1; i--) {
                if(i != cubes.Count - 1 && cubes[i] != null && cubes[i + 1] != null) {
                    Vector3 pos = cubes[i].transform.position - cubes[i + 1].transform.position;
                    // The cube is pulled to exactly its own localScale.y from the cube ahead,
                    // along the line joining them, so links stay 0.3 apart at creation scale. A
                    // new tail that spawns on its neighbour gives a zero vector and stays put
                    // until it separates; the equality check below also skips rotating it then.
                    pos = pos.normalized * cubes[i].transform.localScale.y;
                    cubes[i].transform.position = pos + cubes[i + 1].transform.position;
                    Vector3 pos1 = cubes[i].transform.position;
                    Vector3 pos2 = cubes[i + 1].transform.position;
                    if(pos1 != pos2) {
                        // Atan2 takes x before y here, giving the angle from the +y axis. A cube
                        // directly right of the one ahead gives 90, so z = -90 + 270 = 180; one
                        // directly above gives 0, so z = 270.
                        float angle = Mathf.Atan2(pos1.x - pos2.x, pos1.y - pos2.y);
                        float rot_z = angle * Mathf.Rad2Deg;
                        cubes[i].transform.eulerAngles = new Vector3(0, 0, -rot_z + 90 + 180);
                    }
                }
            }
        }
        if(cubes != null) {
            for(int i = cubes.Count - 1; i > cubes.Count; i--) {
                FacingSprite(cubes[i], cubes[i + 1], false);
                Debug.Log(cubes[i].name+" - "+cubes[i].transform.eulerAngles);
            }

        }
        if(EfectoEstrella != null && Cabeza != null) {
            EfectoEstrella.transform.position = Cabeza.transform.position;
            EfectoEstrella.transform.rotation = Cabeza.transform.rotation;
        }
    }
    /// <summary>
    /// Turns s1's first child to point along the direction from s2 to s1 in the xy plane, measured
    /// from +x; the tail variant writes a local angle shifted by -200 degrees instead. s1 must have
    /// at least one child.
    /// </summary>
    void FacingSprite(GameObject s1, GameObject s2, bool tail) {
        Vector3 pos = s1.transform.position - s2.transform.position;
        pos = new Vector3(pos.x, pos.y, 0);
        pos.Normalize();
        if(pos != Vector3.zero) {
            float angle = Mathf.Atan2(pos.y, pos.x) * Mathf.Rad2Deg;
            if(!tail) {
                s1.transform.GetChild(0).eulerAngles = new Vector3(0, 0, angle);
            } else {
                s1.transform.GetChild(0).localEulerAngles = new Vector3(0, 0, (angle - 200));
            }
        }
    }
    /// <summary>
    /// Body sorting orders are 99 - minStartSnake + i, so cubes nearer the head draw on top: 95, 96
    /// and 97 for four cubes. The head is forced to 200.
    /// </summary>
    void CreateSnake() {
        cubes = new List<GameObject>();
        bool headCube = false;
        bool tailCube = false;
        for(int i = 0; i < minStartSnake; i++) {
            cube = Instantiate(geAnswerLevel1) as GameObject;
            tailCube = false;
            if(i == 0) {
                tailCube = true;
                headCube = false;
            } else if(i == minStartSnake - 1) {
                headCube = true;
            }

            if(!headCube) {
                cube.GetComponent<SpriteRenderer>().GetComponent<Renderer>().sortingOrder = 99 - minStartSnake + i;
            } else {
                cube.GetComponent<SpriteRenderer>().GetComponent<Renderer>().sortingOrder = 200;
            }
            // Must run before the cube is added, because creatingwords reads the previous cube at
            // i - 1, which is already in the list.
            creatingwords(i, cube, headCube, tailCube);
            if(headCube) {
                cube.name = "Head" + cube.name;
                cube.AddComponent<HeadFollowLineControllerIngles6>();
                if(lvl1Ingles6 != null) {
                    cube.GetComponent<HeadFollowLineControllerIngles6>().levelControllerIngles6 = lvl1Ingles6;
                }
                Cabeza = cube;
                // The star starts at zero scale, parented to the level, at 0.6 alpha and inactive;
                // Update then keeps it on the head.
                EfectoEstrella = Instantiate(EfectoEstrellaPrefab, cube.transform.position, Quaternion.identity) as GameObject;
                EfectoEstrella.transform.localScale = new Vector3(0,0,0);
                if(lvl1Ingles6 != null) {
                    EfectoEstrella.transform.parent = lvl1Ingles6.transform;
                }
                LeanTween.alpha(EfectoEstrella, 0.6f, 0.01f);
                EfectoEstrella.SetActive(false);
            }
            if(i != (minStartSnake - 1)) {
                cube.AddComponent<SnakeBodyIngles6>();
                if(lvl1Ingles6 != null) {
                    cube.GetComponent<SnakeBodyIngles6>().levelControllerIngles6 = lvl1Ingles6;
                }
                if(i == 0) {
                    cube.GetComponent<SnakeBodyIngles6>().tail = true;
                }
            }
            cubes.Add(cube);
        }
        if(lvl1Ingles6 != null) {
            wordgo.transform.position = lvl1Ingles6.GESnakePosition.transform.position;
        }

        create = true;
    }
    /// <summary>
    /// Lays cubes out left to right: cube 0 at x 0.2 and cube 1 at 0.65, then each later cube 0.2
    /// right of the previous cube's world x (0.85, 1.05, ...). The position is set before
    /// parenting, and assigning transform.parent keeps world position. letrisSprite needs at least
    /// three entries: 2 for tail, 0 for head and 1 for body.
    /// </summary>
    void creatingwords(int i, GameObject cube, bool head, bool tail) {
        cube.name = "cube[" + i + "]";
        if(i == 0) {
            cube.transform.localPosition = new Vector2(distancebox.x, 0);
        } else if(i == 1) {
            cube.transform.localPosition = new Vector2(0.45f + distancebox.x, 0);
        } else {
            cube.transform.localPosition = new Vector2(cubes[i - 1].transform.position.x + distancebox.x, 0);
        }
        SpriteRenderer spr = (SpriteRenderer)cube.GetComponent("SpriteRenderer");
        if(i == 0 || tail) {
            spr.sprite = letrisSprite[2];
        } else if(head) {
            spr.sprite = letrisSprite[0];
        } else {
            spr.sprite = letrisSprite[1];
        }
        cube.transform.localScale = new Vector2(0.3f, 0.3f);
        cube.transform.parent = wordgo.transform;
    }

    /// <summary>
    /// Grows the snake at the tail. The new cube spawns on the current tail at zero scale and
    /// tweens to 0.3 over one second, so Update's link spacing lets it slide out gradually. Needs
    /// at least two cubes, since cubes[1] is read both before and after insertion.
    /// </summary>
    public void AddBodySnake() {
        if(cubes[0]!=null) {
            cube = Instantiate(geAnswerLevel1, cubes[0].transform.position, cubes[0].transform.rotation) as GameObject;
            cube.name = "cube[" + (cubes.Count + 1) + "]";
            SpriteRenderer spr = (SpriteRenderer)cube.GetComponent("SpriteRenderer");
            spr.sprite = letrisSprite[2];
            if(cube != null) {
                cube.AddComponent<SnakeBodyIngles6>();
            }
            if(lvl1Ingles6 != null && cube != null) {
                cube.GetComponent<SnakeBodyIngles6>().levelControllerIngles6 = lvl1Ingles6;
            }
            cube.GetComponent<SnakeBodyIngles6>().tail = true;
            cube.transform.localScale = new Vector2(0, 0);
            LeanTween.scale(cube, new Vector2(0.3f, 0.3f), 1).setEase(LeanTweenType.easeOutBack);
            if(cube != null) {
                cube.transform.parent = wordgo.transform;
            }
            // Before insertion cubes[1] is the cube just ahead of the old tail; if it is
            // untouchable, the new tail copies that state and starts the same blinking fade.
            if(cubes[1] != null && cube != null && cubes[1].GetComponent<SnakeBodyIngles6>().Intocable) {
                cube.GetComponent<SnakeBodyIngles6>().Intocable = cubes[1].GetComponent<SnakeBodyIngles6>().Intocable;
                if(cube.GetComponent<SnakeBodyIngles6>().Intocable) {
                    LeanTween.alpha(cube, 0.5f, 0.1f);
                    LeanTween.alpha(cube, 0.2f, 0.5f).setLoopPingPong().setDelay(0.21f);
                }
            }
            if(cubes != null && cube !=null) {
                cubes.Insert(0, cube);
            }
            if(cubes[1] != null) {
                cubes[1].GetComponent<SnakeBodyIngles6>().tail = false;
            }
            if(cubes[1] != null) {
                cubes[1].GetComponent<SpriteRenderer>().sprite = letrisSprite[1];
            }
            if(lvl1Ingles6 != null) {
                lvl1Ingles6.AudioManager.PlayFX("NuevaBola");
            }
            bool headCube = false;
            // Orders are recomputed for the whole list because every index shifted by one; with
            // five cubes and minStartSnake 4 the body gets 95 to 98 and the head 200.
            if(cubes != null) {
                for(int i = 0; i < cubes.Count; i++) {
                    headCube = false;
                    if(i == cubes.Count - 1) {
                        headCube = true;
                    }
                    if(!headCube) {
                        if(cubes[i] != null) {
                            cubes[i].GetComponent<SpriteRenderer>().GetComponent<Renderer>().sortingOrder = 99 - minStartSnake + i;
                        }
                    } else {
                        if(cubes[i] != null) {
                            cubes[i].GetComponent<SpriteRenderer>().GetComponent<Renderer>().sortingOrder = 200;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Sends a pulse from head to tail: the head squashes and springs back over 0.4 seconds, then
    /// each body cube swells and shrinks 0.15 seconds after the one ahead, with body colliders off.
    /// At the tail it schedules ActivarCubosEn for when the tail starts shrinking: with four cubes
    /// the tail has iterador 4, giving 0.75 seconds.
    /// </summary>
    public void AnimationEatSnake() {
        int iterador = 1;
        for(int i = cubes.Count - 1; i >= 0; i--) {
            if(i != cubes.Count - 1) {
                cubes[i].GetComponent<CircleCollider2D>().enabled = false;
            }
            if(i == cubes.Count - 1) {
                LeanTween.scale(cubes[i], new Vector3(0.25f, 0.35f, 0.25f), 0.1f).setEase(LeanTweenType.easeOutSine);
                LeanTween.scale(cubes[i], new Vector3(0.4f, 0.4f, 0.4f), 0.15f).setEase(LeanTweenType.easeOutSine).setDelay(0.1f);
                LeanTween.scale(cubes[i], new Vector3(0.3f, 0.3f, 0.3f), 0.15f).setEase(LeanTweenType.easeInSine).setDelay(0.25f);
            } else {
                LeanTween.scale(cubes[i], new Vector3(0.4f, 0.4f, 0.4f), 0.15f).setEase(LeanTweenType.easeOutSine).setDelay(iterador * 0.15f);
                LeanTween.scale(cubes[i], new Vector3(0.3f, 0.3f, 0.3f), 0.15f).setEase(LeanTweenType.easeInSine).setDelay(0.15f + iterador * 0.15f);
                if(i == 0) {
                    StartCoroutine(ActivarCubosEn(0.15f + iterador * 0.15f));
                }
            }
            iterador += 1;
        }
    }
    /// <summary>
    /// Re-enables every collider and then appends one tail cube, so each eat animation grows the
    /// snake by one.
    /// </summary>
    IEnumerator ActivarCubosEn(float Segundos) {
        yield return new WaitForSeconds(Segundos);
        for(int i = cubes.Count - 1; i >= 0; i--) {
            if(cubes[i] != null) {
                cubes[i].GetComponent<CircleCollider2D>().enabled = true;
            }
        }
        AddBodySnake();
    }
    /// <summary>
    /// Acts on every cube but the head. Each becomes kinematic and untouchable and blinks between
    /// 0.5 and 0.2 alpha, starting after a random 0.1 to 0.9 seconds so they are out of step. After
    /// Tiempo seconds they are restored and the level's bonus star flag is cleared.
    /// </summary>
    public void HacerColaIntocable(float Tiempo) {
        int iterador = 1;
        for(int i = cubes.Count - 1; i >= 0; i--) {
            if(i != cubes.Count - 1) {
                cubes[i].GetComponent<Rigidbody2D>().isKinematic = true;
                cubes[i].GetComponent<SnakeBodyIngles6>().Intocable = true;
                LeanTween.alpha(cubes[i], 0.5f, 0.1f);
                LeanTween.alpha(cubes[i], 0.2f, 0.5f).setLoopPingPong().setDelay(Random.Range(0.1f,0.9f));
            }
            iterador += 1;
        }
        StartCoroutine(EsperarParaLaColaNormal(Tiempo));
    }
    IEnumerator EsperarParaLaColaNormal(float Secs) {
        yield return new WaitForSeconds(Secs);
        HacerColaNormal();
        if(lvl1Ingles6 != null ) {
            lvl1Ingles6.bonusStarActive = false;
        }
    }
    /// <summary>
    /// Also runs over the head, which has no body component, hence the null check. Cancelling all
    /// tweens stops the blinking before alpha and scale are reset to 1 and 0.3.
    /// </summary>
    public void HacerColaNormal() {
        foreach(GameObject cube1 in cubes) {
            if(cube1.GetComponent<SnakeBodyIngles6>() != null) {
                cube1.GetComponent<SnakeBodyIngles6>().Intocable = false;
            }
            LeanTween.cancel(cube1);
            LeanTween.alpha(cube1, 1f, 0.1f);
            LeanTween.scale(cube1, new Vector3(0.3f, 0.3f, 0.3f), 0.1f).setEase(LeanTweenType.easeInSine);
        }
    }
    /// <summary>
    /// Removes cubes head first, 0.05 seconds apart, each leaving a fail effect, then tears down
    /// the whole snake. iterador ends at count + 1, so with four cubes the last cube goes at 0.20
    /// seconds and the teardown at 0.75 seconds.
    /// </summary>
    public void DestroyAll(GameObject GEEffectFailAnswer) {
        int iterador = 1;
        for(int i = cubes.Count - 1; i >= 0; i--) {
            if(cubes[i] != null) {
                StartCoroutine(WaitForDestroyBody(GEEffectFailAnswer, cubes[i], (iterador * 0.05f)));
            }
            iterador += 1;
        }
        StartCoroutine(WaitForDestroyAll((iterador * 0.15f)));
    }
    IEnumerator WaitForDestroyAll(float sec) {
        yield return new WaitForSeconds(sec);
        if(lvl1Ingles6 != null) {
            lvl1Ingles6.ResetGame();
        }
        Destroy(gameObject);
        Destroy(wordgo);
    }
    IEnumerator WaitForDestroyBody(GameObject GEEffectFailAnswer, GameObject itemcube, float sec) {
        yield return new WaitForSeconds(sec);
        if(itemcube != null) {
            Instantiate(GEEffectFailAnswer, itemcube.transform.position, Quaternion.Euler(90, 0, 0));
        }
        if(itemcube != null) {
            Destroy(itemcube);
        }
    }
}
