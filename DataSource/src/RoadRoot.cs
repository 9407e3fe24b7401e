/*
 * Keeps an ordered list of road nodes and the chain between them. On Start every node is shown.
 * Delete removes a listed node, destroys its GameObject, renames the rest in order and rebuilds
 * the chain. Refresh drops destroyed entries, resets the first node's transform and joins each
 * later node to the one before it.
 */
using System.Collections.Generic;
using UnityEngine;
public class RoadRoot : MonoBehaviourEx
{
    [HideInInspector]
    public List<RoadNode> childs;

    public void Start()
    {
        SetPresent(true);
    }

    public void SetPresent( bool isShow )
    {
        for( int i = 0; i < childs.Count; i++ )
        {
            childs[ i ].show = isShow;
        }
    }

    /// <summary>  
    /// 寻找一个地图节点病获得他所对应的index  
    /// </summary>  
    public int FindIndex( RoadNode node )
    {
        // Matches by equality; returns −1 when the node is not in the list.
        return childs.FindIndex( cur => cur == node );
    }

    public void Delete( RoadNode node )
    {
        // Nodes not in the list are ignored and their objects left alone.
        if( childs.Contains( node ) )
        {
            childs.Remove( node );
            CreateUtility.Destroy( node.gameObject );
            MakeSerialName();
            Refresh();
        }
    }

    public void Refresh()
    {
        if( 0 < childs.Count )
        {
            // Entries whose objects were destroyed compare equal to null under Unity's rules and
            // are dropped before chaining.
            childs.RemoveAll( node => node == null );
            MountUtility.Reset( childs[ 0 ].transform );
            for( int i = 1; i < childs.Count; i++ )
            {
                // Ascending order matters: each node is placed relative to its predecessor, which
                // has already been positioned.
                childs[ i ].Join( childs[ i - 1 ] );
            }
        }
    }
    public void MakeSerialName()
    {
        int index = 0;
        childs.ForEach( delegate ( RoadNode node )
        {
            // Names are one-based and follow list order, e.g. the third entry becomes "Node 3".
            node.name = "Node " + ( index + 1 );
            index++;
        } );
    }
}
