/*
 * Lazily created single instance holding a list of Enano. setListRanking stores the given list
 * itself, so later changes to that list show through getListRanking.
 */
using System.Collections.Generic;

public class Ranking 
{
	private List<Enano> listRanking = new List<Enano>();
	public Ranking()
	{      
    }

    private static Ranking instance;
       
    public static Ranking getInstance()
    {
        if (instance == null)
        { instance = new Ranking(); }
        return instance;
    }
    
    public List<Enano> getListRanking() { return listRanking; }    
    public void setListRanking(List<Enano> listRanking_aux)    {        listRanking = listRanking_aux;       }
}
