/*
 * Exposes page rows through a static Instance set in Awake; both accessors read m_data.data.data,
 * which must be assigned first.
 */
using UnityEngine;

public class ChannelPageDataManger : MonoBehaviour
{
    static public ChannelPageDataManger Instance;
	public C_ChannelPageInfo m_data;

    void Awake()
    {
        Instance = this;
    }

    //get data count
    public int GetItemCount()
    {
        return m_data.data.data.Length;
    }

    //get ROW in the index 
    public C_PageDataDetail GetDataByIndex( int index )
    {
        return m_data.data.data[index];
    }

}
