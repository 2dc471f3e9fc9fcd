/*
 * Stores each statistics session as one JSON line in a file under the persistent data path and
 * posts the lines through a command queue. On first use it reloads the file and queues every saved
 * line again, so sessions that were never confirmed are retried on the next run. A successful post
 * removes the first stored line and rewrites the file; a failure is only logged.
 */
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public class StatisticsService : Singleton<StatisticsService> {

    private const string _SAVE_FILE = "statistic_sessions.gs";

    private bool _initialized;
    private CommandQueue _queue;
    private List<string> _statisticSessions;
    private Encoding _SAVE_FILE_ENCODING = Encoding.UTF8;

    private void Awake() {
        _CheckInit();
    }

    private void _CheckInit() {
        if( _initialized == false ) {
            _Init();
        }
    }

    private void _Init() {
        DontDestroyOnLoad( gameObject );
        _queue = new CommandQueue( true, null );
        _queue.Start();
        // The queue must exist before loading, because loading enqueues the saved sessions.
        _LoadStatistics();
        _initialized = true;
    }

    public void RegisterSession( StatisticSessionVO statisticSession ) {
        _CheckInit();
        string statisticSessionJson = MiniJSON.jsonEncode( JsonUtil.ToJson( statisticSession ) );
        // The file is rewritten before posting, so the session survives a quit before the upload
        // finishes.
        _statisticSessions.Add( statisticSessionJson );
        _SaveStatistics();
        _queue.AddCommand( new PostStatisticSessionCommand( statisticSessionJson, _HandleResult, _HandleError ), true );
        _queue.Start();
    }

    public void PostStatisticSessions() {
        _CheckInit();
        _queue.Start();
    }

    private void _LoadStatistics() {
        string filePath = Application.persistentDataPath + "/" + _SAVE_FILE;
        if( File.Exists( filePath ) ) {
            string[] sessionsJson = File.ReadAllLines( filePath, _SAVE_FILE_ENCODING );
            _statisticSessions = new List<string>( sessionsJson );
        } else {
            _statisticSessions = new List<string>();
        }
        foreach( string sessionJson in _statisticSessions ) {
            _queue.AddCommand( new PostStatisticSessionCommand( sessionJson, _HandleResult, _HandleError ), true );
        }
    }

    private void _SaveStatistics() {
        string filePath = Application.persistentDataPath + "/" + _SAVE_FILE;
        File.WriteAllLines( filePath, _statisticSessions.ToArray(), _SAVE_FILE_ENCODING );
    }

    private void _HandleResult( object result ) {
        Debug.Log( "Submitted session" );
        // Removes the oldest line, which assumes results come back in the order the commands were
        // queued.
        _statisticSessions.RemoveAt( 0 );
        _SaveStatistics();
    }

    private void _HandleError( object error ) {
        Debug.Log( error );
    }

}
