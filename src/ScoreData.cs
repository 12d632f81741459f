/// <summary>
/// Holds a nine-slot leaderboard of names and results in ranked order, where an empty name and a
/// result of -1 mark an unused slot. SaveResult puts a result at its rank and shifts lower entries
/// down.
/// </summary>
[System.Serializable]
public class ScoreData
{
    public string[] playerNames;
    public float[] playerResults;

    public ScoreData()
    {
        playerNames = new string[9];
        playerResults = new float[9];

        for (int i = 0; i < 9; i++)
        {
            playerNames[i] = string.Empty;
            playerResults[i] = -1.0f;
        }
    }

    public int GetResultsCount()
    {
        int resultsCount = 0;

        for (int i = 0; i < playerNames.Length; i++)
        {
            // Counting stops at the first empty name, so only filled slots at the front are
            // counted.
            if (playerNames[i] == string.Empty)
            {
                break;
            } 

            resultsCount++;
        }

        return resultsCount;
    }

    public bool SaveResult(string playerName, float playerResult, bool higherIsBetter)
    {        
        int position = -1;

        // Finds the first slot the new result beats. When higher is better, the -1 in an empty
        // slot loses to any result above -1. When lower is better, a negative stored value counts
        // as empty. A tie goes after the existing equal results.
        for (int i = 0; i < playerResults.Length; i++)
        {
            if (higherIsBetter)
            {
                if (playerResult > playerResults[i])
                {
                    position = i;
                    break;
                }
            } else 
            {
                if (playerResults[i] < 0.0f || playerResult < playerResults[i])
                {
                    position = i;
                    break;
                }
            }
        }

        // If no slot is beaten, the table is left unchanged.
        if (position < 0)
        {
            return false;
        }

        // The shift starts at index 7, so the entry at index 8 falls off. For example, [10, 5, -1,
        // …] plus 7, higher is better, gives [10, 7, 5, -1, …].
        for (int i = (playerResults.Length - 2); i >= position; i--)
        {
            playerResults[i + 1] = playerResults[i];
            playerNames[i + 1] = playerNames[i];
        }

        // Insert
        playerNames[position] = playerName;
        playerResults[position] = playerResult;

        return true;
    }

    public string[] GetPlayerNames()
    {
        // Returns the array itself, so changes made by the caller alter this object.
        return playerNames;
    }

    public float[] GetPlayerResults()
    {
        return playerResults;
    }
}
