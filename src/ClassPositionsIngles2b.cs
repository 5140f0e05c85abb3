/*
 * Holds a row and seat pair compared by value, so two instances with the same numbers count as
 * equal.
 */
using UnityEngine;

public class ClassPositionsIngles2b
{
	int row, seat;

	public ClassPositionsIngles2b (int row, int seat)
	{
		this.row = row;
		this.seat = seat;
	}

	public override bool Equals (System.Object obj)
    {
        if (!( obj is ClassPositionsIngles2b))
        {
            return false;
        }
         ClassPositionsIngles2b p = ( ClassPositionsIngles2b)obj;
        if(row != p.row || seat != p.seat)
        {
        	return false;
        }
        return true;
    }

    public override int GetHashCode()
    {
        // XOR gives equal positions equal hashes; mirrored pairs such as (1,2) and (2,1) collide,
        // but Equals still separates them.
        return row.GetHashCode() ^ seat.GetHashCode();
    }

    public int GetRow ()
    {
    	return row;
    }
    public int GetSeat ()
    {
    	return seat;
    }
}
