/*
 * Generates the road ahead in batches. InstLevel always holds the most recently spawned object,
 * and every new obstacle or coin is placed at its x plus a random gap, so each batch chains onward
 * from the last one. Update waits until that last object has passed x = 0, then runs one of three
 * batch builders chosen at random: blocks, ordinary cars for the current map, or fast cars. Spawns
 * use the lanes at z about -12.5, -20 and -27, and coins appear only at certain scores.
 */
using UnityEngine;


public class Level : MonoBehaviour
{

    public GameObject DeadBlock;
    public GameObject Coins;
    /// <summary>
    /// Tail of the spawn chain; each generator reads its x and then overwrites it.
    /// </summary>
    GameObject InstLevel;
    public GameObject[] Cars;
    public GameObject[] FastCars;
    private int CreateLevels;
    int InstCarMap;

	void Start ()
    {
        // The static lose flag is cleared here so generation runs from the start of the scene.
        PlayerLose.lose = false;
        // The first block at x = -23 is already left of 0, so the first Update builds a batch at
        // once.
        InstLevel = Instantiate(DeadBlock, new Vector3(-23, 0.35f, -27), Quaternion.Euler(0f, 90f, 0f));
        CreateLevels = 1;
    }
	
	void Update ()
    {
		// Generation stops while the chain's tail is null, for instance once it has been
		// destroyed, and after a loss.
		if(InstLevel != null && !PlayerLose.lose)
        {
            if (InstLevel.transform.position.x < 0)
            {
                switch (CreateLevels)
                {
                    case 1: CreateDownBlock(); break;
                    case 2: CreateCars(); break;
                    case 3: CreateFastCars(); break;
                }

                // Integer Random.Range excludes its upper bound, so the next batch is 1, 2 or 3;
                // the first batch is always blocks.
                CreateLevels = Random.Range(1, 4);
            }
        }

	}

    void CreateDownBlock() //Создать блоки под машины
    {
        // Six rows, each filling two or three lanes with blocks placed 10 to 12 units apart in x.
        for (int i = 0; i < 6; i++)
        {
            switch (Random.Range(1, 4))
            {
                case 1:

                    InstLevel = Instantiate(DeadBlock, new Vector3(InstLevel.transform.position.x + Random.Range(10, 13), 0.35f, -13), Quaternion.Euler(0f, 90f, 0f));
                    InstLevel = Instantiate(DeadBlock, new Vector3(InstLevel.transform.position.x + Random.Range(10, 13), 0.35f, -27), Quaternion.Euler(0f, 90f, 0f));
                    CreateCoins(3, -27);
                    break;

                case 2:

                    InstLevel = Instantiate(DeadBlock, new Vector3(InstLevel.transform.position.x + Random.Range(10, 13), 0.35f, -12.65f), Quaternion.Euler(0f, 90f, 0f));
                    InstLevel = Instantiate(DeadBlock, new Vector3(InstLevel.transform.position.x + Random.Range(10, 13), 0.35f, -20), Quaternion.Euler(0f, 90f, 0f));
                    InstLevel = Instantiate(DeadBlock, new Vector3(InstLevel.transform.position.x + Random.Range(10, 13), 0.35f, -27), Quaternion.Euler(0f, 90f, 0f));
                    CreateCoins(4, -20);
                    break;

                case 3:

                    InstLevel = Instantiate(DeadBlock, new Vector3(InstLevel.transform.position.x + Random.Range(10, 13), 0.35f, -27), Quaternion.Euler(0f, 90f, 0f));
                    InstLevel = Instantiate(DeadBlock, new Vector3(InstLevel.transform.position.x + Random.Range(10, 13), 0.35f, -20), Quaternion.Euler(0f, 90f, 0f));
                    InstLevel = Instantiate(DeadBlock, new Vector3(InstLevel.transform.position.x + Random.Range(10, 13), 0.35f, -13), Quaternion.Euler(0f, 90f, 0f));
                    CreateCoins(2, -12.5f);
                    break;
            }
        }
    }

    void CreateCars() // Создать машины
    {

        // Ten rows of two cars each; the first car lands 10 to 14 units past the tail, the second
        // 8 to 9 past that.
        for (int i = 0; i < 10; i++)
        {
            // Map 1 uses Cars[0..2], map 2 Cars[3..5], map 3 Cars[6..8]; any other value keeps the
            // previous index, which starts at 0.
            switch (PlayerPrefs.GetInt("Map"))
            {
                case 1: InstCarMap = Random.Range(0, 3); break;
                case 2: InstCarMap = Random.Range(3, 6); break;
                case 3: InstCarMap = Random.Range(6, 9); break;
            }

            switch (Random.Range(1,4))
            {
                case 1:

                    InstLevel = Instantiate(Cars[InstCarMap], new Vector3(InstLevel.transform.position.x + Random.Range(10, 15), 0.35f, -12.5f), Quaternion.Euler(0f, 90f, 0f));
                    InstLevel = Instantiate(Cars[InstCarMap], new Vector3(InstLevel.transform.position.x + Random.Range(8, 10), 0.35f, -20), Quaternion.Euler(0f, 90f, 0f));
                    CreateCoins(4, -12.5f);
                    break;

                case 2:

                    InstLevel = Instantiate(Cars[InstCarMap], new Vector3(InstLevel.transform.position.x + Random.Range(10, 15), 0.35f, -12.5f), Quaternion.Euler(0f, 90f, 0f));
                    InstLevel = Instantiate(Cars[InstCarMap], new Vector3(InstLevel.transform.position.x + Random.Range(8, 10), 0.35f, -27), Quaternion.Euler(0f, 90f, 0f));
                    CreateCoins(3, -20);
                    break;

                case 3:

                    InstLevel = Instantiate(Cars[InstCarMap], new Vector3(InstLevel.transform.position.x + Random.Range(10, 15), 0.35f, -27), Quaternion.Euler(0f, 90f, 0f));
                    InstLevel = Instantiate(Cars[InstCarMap], new Vector3(InstLevel.transform.position.x + Random.Range(8, 10), 0.35f, -20), Quaternion.Euler(0f, 90f, 0f));
                    CreateCoins(2, -27);
                    break;
            }
        }

    }

    void CreateFastCars() // Создать быстрые машины
    {
        // A single row of two fast cars with a far larger gap; the float Random.Range includes
        // both bounds, so the first car is 50 to 55 units past the tail.
        switch (Random.Range(1, 4))
        {
            case 1:

                InstLevel = Instantiate(FastCars[Random.Range(0, FastCars.Length)], new Vector3(InstLevel.transform.position.x + Random.Range(50f, 55f), 0.35f, -12.5f), Quaternion.Euler(0f, 90f, 0f));
                InstLevel = Instantiate(FastCars[Random.Range(0, FastCars.Length)], new Vector3(InstLevel.transform.position.x + Random.Range(45f, 50f), 0.35f, -27), Quaternion.Euler(0f, 90f, 0f));
                CreateCoins(3, -27);
                break;

            case 2:

                InstLevel = Instantiate(FastCars[Random.Range(0, FastCars.Length)], new Vector3(InstLevel.transform.position.x + Random.Range(50f, 55f), 0.35f, -27), Quaternion.Euler(0f, 90f, 0f));
                InstLevel = Instantiate(FastCars[Random.Range(0, FastCars.Length)], new Vector3(InstLevel.transform.position.x + Random.Range(45f, 50f), 0.35f, -20), Quaternion.Euler(0f, 90f, 0f));
                CreateCoins(2, -12.5f);
                break;

            case 3:

                InstLevel = Instantiate(FastCars[Random.Range(0, FastCars.Length)], new Vector3(InstLevel.transform.position.x + Random.Range(50f, 55f), 0.35f, -20), Quaternion.Euler(0f, 90f, 0f));
                InstLevel = Instantiate(FastCars[Random.Range(0, FastCars.Length)], new Vector3(InstLevel.transform.position.x + Random.Range(45f, 50f), 0.35f, -12.5f), Quaternion.Euler(0f, 90f, 0f));
                CreateCoins(4, -20);
                break;
        }

    }

    void CreateCoins(int del, float zPos) // Создать монетки
    {
        // A coin is added 9 units past the tail when score is a nonzero multiple of del: score 12
        // gives coins for del 2, 3 and 4, while score 10 gives one only for del 2. Because the
        // coin becomes the new tail, the next obstacle chains from it.
        if(CreateMap.score % del == 0 && CreateMap.score != 0)
        {
            InstLevel = Instantiate(Coins, new Vector3(InstLevel.transform.position.x + 9, 1.7f, zPos), Quaternion.Euler(45f, 90f, 0f));
        }
    }
}
