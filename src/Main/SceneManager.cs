using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using WELRENIX;
using WELRENIX.GameData.Serializables;
using WELRENIX.Utility;
using WELRENIX.EventSystem;
using WELRENIX.Save;
using WELRENIX.Input;

//-----------------------------------
//  Room manager
//-----------------------------------
//  Responsible for storage and retrieval of Room information.
//-----------------------------------


namespace WELRENIX.Main {

	using Scene = WELRENIX.GameData.Serializables.Scene;

	/// <summary>
	/// Singleton that holds scene definitions keyed by ID. It tracks a single scene load at a time
	/// and posts the enter and exit actions.
	/// </summary>
	public sealed class SceneManager {

		#region - Properties - 
			/// <summary>
			/// Gets or sets the current scene.
			/// </summary>
			/// <value>The current scene.</value>
			public	Scene				CurrentScene	{
				get{
					return m_currentScene;
				}
				private set{
					m_currentScene = value;
					if(m_currentScene != null){
						// Setting a scene also writes its ID to the save data. Setting null leaves
						// the saved ID unchanged.
						SaveSystem.Instance.Data.CurrentSceneID = m_currentScene.ID;
					}
				}
			}

			/// <summary>
			/// Gets the instance of the SceneManager
			/// </summary>
			/// <value>The instance.</value>
			public static	SceneManager		Instance				{	get { return m_instance; }		}


			/// <summary>
			/// Gets a value indicating whether this instance is initialized.
			/// </summary>
			/// <value><c>true</c> if initialized; otherwise, <c>false</c>.</value>
			public	bool	Initialized	{	get	{	return	m_scenes != null;	}	}

			/// <summary>
			/// Indicates whether the scene is currently loading 
			/// </summary>
			/// <value><c>true</c> if this instance is loading; otherwise, <c>false</c>.</value>
			public	bool			isLoading	{	get; private set;	}

		#endregion
		#region - Private Fields - 
			private Scene			m_currentScene;
			private	Dictionary<string, Scene>	m_scenes			= new Dictionary<string, Scene>();
			private static	readonly	SceneManager	m_instance		= new SceneManager();
			private SceneLoader	m_loader;
			private bool		m_skipEnterActions	= false;
			private bool		m_skipExitActions	= false;
		#endregion

		private SceneManager(){}

		#region - Methods - 

			#region - Initializer - 
			/// <summary>
			/// Initialize the Service with the specified data.
			/// </summary>
			/// <param name="data">Data.</param>
			public void Initialize(SceneContainer data){
				// Cleared before the null check, so passing null data also drops any scenes loaded
				// earlier.
				m_scenes.Clear();

				if(data == null){
					Debugger.Log(Debugger.Severity.Error, "Room data was invalid.");
					return;
				}
				
				//Add all the rooms...
				foreach(Scene scene in data.Scenes){
					// The first scene with a given ID wins. Later duplicates are logged, and their
					// states are not initialized.
					if(!m_scenes.ContainsKey(scene.ID))
					{
						m_scenes.Add(scene.ID, scene);
						//Now, go through each state, and compile the script
						foreach(SceneState sceneState in scene.States){
							sceneState.Initialize(scene, data.SceneDefaults);
						}
					}else{
						Debugger.LogFormat(Debugger.Severity.Error, "A Scene with id {0} already exists, Check RoomCollection.xml for duplicates.", scene.ID);
					}
				}
				
			}
			#endregion

			#region - Scenes - 
			/// <summary>
			/// Gets a room with the specified id.
			/// </summary>
			/// <returns>The room.</returns>
			/// <param name="id">The identifier.</param>
			public Scene GetScene(string id){

				if(!Initialized){
					Debugger.LogFormat(Debugger.Severity.Error, "Scene data failed to initialize {0}, returning null", id);
					return null;
				}

				if(m_scenes.ContainsKey(id))
					return m_scenes[id];

				return null;
			}

			/// <summary>
			/// Gets a scene by it's scene number
			/// </summary>
			/// <param name="sceneNumber">Scene number.</param>
			public Scene	GetScene(int sceneNumber){

				if(!Initialized){
					Debugger.LogFormat(Debugger.Severity.Error, "Scene data failed to initialize {0}, returning null", sceneNumber);
					return null;
				}

				// FirstOrDefault returns a default pair with a null Value when nothing matches.
				// When several scenes share a number, which one is returned depends on dictionary
				// order.
				KeyValuePair<string, Scene>	entry = m_scenes.FirstOrDefault(sceneEntry=> sceneEntry.Value.Number == sceneNumber);

				return entry.Value;
			}

			/// <summary>
			/// Gets the currently saved state for the item with specified unique identifier. If data does not exist, or if SaveSystem is not initialized, 
			/// it will return null.
			/// </summary>
			/// <returns>The saved item data.</returns>
			/// <param name="uniqueID">Unique I.</param>
			public SceneData GetSavedSceneData(string uniqueID){

				if(!string.IsNullOrEmpty(uniqueID)){

					if(SaveSystem.Instance.Initialized){
						return SaveSystem.Instance.GetSavedSceneData(uniqueID);

					}
				}

				return null;
			}

			/// <summary>
			/// Gets the current saved state of a room, or null if the room does not exist / is not initialized.
			/// </summary>
			/// <returns>The room current state.</returns>
			/// <param name="uniqueID">Unique I.</param>
			public SceneState GetSceneCurrentState(string uniqueID){
				SceneState currentState = null;

				SceneData	stateData = GetSavedSceneData(uniqueID);

				if(stateData != null)
				{
					Scene	scene = GetScene(stateData.UniqueID);

					if(scene != null)
						currentState = scene.GetState(stateData.StateID);
				}

				return currentState;
			}
			#endregion

			#region - Scene Loading - 
				/// <summary>
				/// Changes the scene.
				/// </summary>
				/// <param name="sceneName">Scene name.</param>
				/// <param name="skipEnterActions">if set to <c>true</c> skip enter actions.</param>
				/// <param name="skipExitActions">if set to <c>true</c> skip exit actions.</param>
				public void	ChangeScene(string sceneName, bool skipEnterActions, bool skipExitActions){
				
					//If we're already loading, we can't do anything, as something else is running...
					if(!isLoading)
					{
						//Set that we're loading
						isLoading	= true;
						
						// Stored here because they are read later, in the OnSceneLoaded and
						// OnSceneUnloaded callbacks.
						m_skipEnterActions = skipEnterActions;
						m_skipExitActions  = skipExitActions;
							
						//Load in all the required bundles for this scene.
						//I.e. backgrounds, scene data...
						//Create a room loader...
						m_loader		= WelrenixBase.CreateInstance<SceneLoader>();
						
						//Let everybody know we're starting a scene change
						EventManager.Instance.PostImmediately(new SceneChangeStartedEvent());
						
						//Start loading the new level...
						m_loader.Load(sceneName);
					}
				}

				/// <summary>
				/// Callback from SceneLoader when it is ready to complete loading of a scene
				/// </summary>
				/// <param name="loader">The loader that is ready</param>
				public void OnSceneReady(SceneLoader loader){

					if (isLoading) {
					
						//let whatever we need to know the loader is ready to complete the load
						EventManager.Instance.Post(new SceneChangeReadyEvent(loader));



					} 

				}

				/// <summary>
				/// Callback from WelrenixScene when when it is ready to be accessed
				/// </summary>
				public void OnSceneLoaded(WelrenixScene scene)
				{
					// Cleared first, so a new ChangeScene can start even while this method is
					// still posting events.
					isLoading			= false;
					//Cleanup the loader
					if(m_loader != null){
						m_loader.Cleanup();
						m_loader = null;
					}

					//Set the current room...
					if(m_scenes.ContainsKey(scene.ID)){
						CurrentScene = m_scenes[scene.ID];
					}else{
						CurrentScene = null;
					}

			
					//Post all the queued actions...
					//We use PostImmediately to overcome the block on pausing ActonManager when this happens
					if(!m_skipEnterActions && CurrentScene != null && scene.CurrentState != null){
						// Runs the new scene's enter actions. It is skipped when the loaded
						// scene's ID is not registered, because CurrentScene is then null, or
						// when the scene has no state.
						EventManager.Instance.PostImmediately(new QueueActionEvent(scene.CurrentState.Enter, CurrentScene.ID, null, WELRENIX.Input.CommandType.None));
					}
				
					//Event out that this Scene has finished changing.
					if(!string.IsNullOrEmpty(scene.ID))
						EventManager.Instance.Post(new SceneChangeCompleteEvent(scene.ID));
					else
						EventManager.Instance.Post(new SceneChangeCompleteEvent(Application.loadedLevelName));

				}

				/// <summary>
				/// Used when this scene is unloaded
				/// </summary>
				public void OnSceneUnloaded(WelrenixScene scene){
					//Post all the queued actions...
					//We use PostImmediately to overcome the block on pausing ActonManager when this happens
					if(!m_skipExitActions && CurrentScene != null && scene.CurrentState != null){
						EventManager.Instance.PostImmediately(new QueueActionEvent(scene.CurrentState.Exit, scene.ID, null, WELRENIX.Input.CommandType.None));
					}
				}

			#endregion
			
		#endregion

	}

}
