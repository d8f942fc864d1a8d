using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing;
using Microsoft.Win32;
using Gnerx.Tools;
using Gnerx.Tools.IO;
using Gnerx.Tools.Timer;
using Gnerx.Tools.Collection;
using Gnerx.Tools.Collection.Graph;
using Gnerx.Tools.Geometry;
using Gnerx.Tools.Compatibility;
using Gnerx.Tools.Control.WinForm;
using Gnerx.Tools.Security;
using Gnerx.Tools.Presentation.Display;
using PELSAVIA.Editor.Generation;
using PELSAVIA.Core.Data;


namespace PELSAVIA.Editor
{
	/// <summary>
	/// Ce noyau technique est le coeur logiciel de PELSAVIA (à l'exception du générateur).
	/// </summary>
	public class Engine : PELSAVIA.Core.Engine {
		
		public double ConfigGraphTooltipMaxWidth {
			get {return Application.Config.GetInt(Properties.Resources.ConfigGraphTooltipMaxWidth, 600);}
			// Stored as a whole number of pixels, the form the getter reads back.
			set {Application.Config.SetInt(Properties.Resources.ConfigGraphTooltipMaxWidth, (int)value);}
		}
		
		public int ConfigGraphLabelTextLineBreak {
			get {return Application.Config.GetInt(Properties.Resources.ConfigGraphLabelTextLineBreak, 100);}
			set {Application.Config.SetInt(Properties.Resources.ConfigGraphLabelTextLineBreak, value);}
		}
		
		public bool ConfigGraphPlaceMoveMode {
			get 
			{
				return Application.Config.GetBool(Properties.Resources.ConfigGraphPlaceMoveMode, true);
			}
			set {Application.Config.SetBool(Properties.Resources.ConfigGraphPlaceMoveMode, value);}
		}
		
		public bool ConfigFactInheritanceDefaultActions {
			get 
			{
				return Application.Config.GetBool(Properties.Resources.ConfigFactInheritanceDefaultActions, true);
			}
			set {Application.Config.SetBool(Properties.Resources.ConfigFactInheritanceDefaultActions, value);}
		}
		
		public bool ConfigFactGenerationDefaultMediaBook {
			get 
			{
				return Application.Config.GetBool(Properties.Resources.ConfigFactGenerationDefaultMediaBook, true);
			}
			set {Application.Config.SetBool(Properties.Resources.ConfigFactGenerationDefaultMediaBook, value);}
		}
		
		public bool ConfigFactStateManagement {
			get 
			{
				return Application.Config.GetBool(Properties.Resources.ConfigFactDefaultStateManagement, false);
			}
			set {Application.Config.SetBool(Properties.Resources.ConfigFactDefaultStateManagement, value);}
		}
		
		public bool ConfigFactInheritanceDefaultMedia {
			get 
			{
				return Application.Config.GetBool(Properties.Resources.ConfigFactInheritanceDefaultMedia, true);
			}
			set {Application.Config.SetBool(Properties.Resources.ConfigFactInheritanceDefaultMedia, value);}
		}
		
		public bool ConfigFactInheritanceDefaultText {
			get 
			{
				return Application.Config.GetBool(Properties.Resources.ConfigFactInheritanceDefaultText, true);
			}
			set {Application.Config.SetBool(Properties.Resources.ConfigFactInheritanceDefaultText, value);}
		}
		
		public string ConfigGraphViewId {
			get {return Application.Config[Properties.Resources.ConfigGraphView];}
			set {Application.Config[Properties.Resources.ConfigGraphView] = value;}
		}
		
		public bool ConfigShowAdvancedPanel {
			get {return Application.Config.GetBool(Properties.Resources.ConfigLayoutAdvancedEditionModeActivated, false);}
			set {Application.Config.SetBool(Properties.Resources.ConfigLayoutAdvancedEditionModeActivated, value);}
		}
		
		public bool ConfigGraphErgonomyDesktopMode {
			get {return Application.Config.GetBool(Properties.Resources.ConfigGraphErgonomyDesktopMode, false);}
			set {Application.Config.SetBool(Properties.Resources.ConfigGraphErgonomyDesktopMode, value);}
		}
		
		public string ConfigHTMLPublishURI {
			// The publish settings are stored encrypted in the configuration and decrypted on each
			// read with ConfigCipherPassword; changing that password makes previously stored
			// values unreadable.
			get {return GCrypt.DecryptText(Application.Config[Properties.Resources.HTMLPublishURI], ConfigCipherPassword);}
			set {Application.Config[Properties.Resources.HTMLPublishURI]= GCrypt.EncryptText(value, ConfigCipherPassword);}
		}
		
		public string ConfigHTMLPublishLogin {
			get {return GCrypt.DecryptText(Application.Config[Properties.Resources.HTMLPublishLogin], ConfigCipherPassword);}
			set {Application.Config[Properties.Resources.HTMLPublishLogin]= GCrypt.EncryptText(value, ConfigCipherPassword);}
		}
		
		public string ConfigHTMLPublishPassword {
			get {return GCrypt.DecryptText(Application.Config[Properties.Resources.HTMLPublishPassword], ConfigCipherPassword);}
			set {Application.Config[Properties.Resources.HTMLPublishPassword]= GCrypt.EncryptText(value, ConfigCipherPassword);}
		}
		
		public GImageFormat ConfigMergedImageGenerationFormat {
			get {
				// The stored name is normalised before conversion; a missing config entry is read
				// as an empty name, which falls back to the default below.
				string formatName = (Application.Config[Properties.Resources.ConfigMergedImageGenerationFormat] ?? string.Empty).ToLowerInvariant().Trim();
				try{
					// Any unknown or unconvertible format name falls back to the enum default
					// rather than propagating an exception.
					return (new ImageFormatConverter().ConvertFromInvariantString(formatName) as ImageFormat).ConvertImageFormat();
				} catch {}
				// Reached when conversion throws or the cast to ImageFormat yields no usable
				// value.
				return default(GImageFormat);
			}
			set {Application.Config[Properties.Resources.ConfigMergedImageGenerationFormat]= new ImageFormatConverter().ConvertToInvariantString(value);}
		}
		
		public string ConfigLocalGenerationDirectory {
			get {
				string result = GCrypt.DecryptText(Application.Config[Properties.Resources.LocalGenerationDirectory], ConfigCipherPassword);
				if(string.IsNullOrWhiteSpace(result))
				{
					// Default is relative to the application directory; GameGenerationDirectory
					// strips this "./" prefix before joining.
					result = "."+System.IO.Path.DirectorySeparatorChar+"Generations";
				}
				// Trailing separators are removed so callers can append one without doubling it,
				// e.g. "C:\Gen\" becomes "C:\Gen".
				return result.TrimEnd(System.IO.Path.DirectorySeparatorChar);
			}
			set {Application.Config[Properties.Resources.LocalGenerationDirectory]= GCrypt.EncryptText(value, ConfigCipherPassword);}
		}
		
		// Format : serveur/sous_repertoire
		public string ConfigOnlineConsultationURL {
			get {
				string result = GCrypt.DecryptText(Application.Config[Properties.Resources.OnlineConsultationURL], ConfigCipherPassword);
				if(string.IsNullOrWhiteSpace(result))
				{
					result = string.Empty;
				}
				// Trailing slashes are removed so GameOnlineConsultationURL can join parts with
				// "/" without producing "//".
				return result.TrimEnd('/');
			}
			set {Application.Config[Properties.Resources.OnlineConsultationURL]= GCrypt.EncryptText(value, ConfigCipherPassword);}
		}
		
		public string GameGenerationDirectory 
		{
			get
			{
				// ConfigLocalGenerationDirectory never ends with a separator, so exactly one
				// separator sits between it and GameFileName.
				string directory = ConfigLocalGenerationDirectory + System.IO.Path.DirectorySeparatorChar + GameFileName;
				string prefix = "."+System.IO.Path.DirectorySeparatorChar;
				if(directory.StartsWith(prefix))
				{
					directory = directory.Remove(0, prefix.Length);
				}
				
				// Result is the configured application directory followed by the generation path
				// with any leading "./" removed, e.g. "./Generations" and game "story" give
				// ApplicationDirectory + "Generations/story" (with the platform separator). An
				// absolute generation path is taken as it is.
				return System.IO.Path.Combine(Application.Config.ApplicationDirectory, directory);
			}
		}
		
		public string GameOnlineConsultationURL
		{
			get
			{
				string result = ConfigOnlineConsultationURL + "/" + Application.Config.Product + "/" + GameFileName;
				if(!(result.StartsWith("http://")||result.StartsWith("https://")))
				{
					result = "http://" + result;
				}
				return result;
				
			}
		}
		
		// Génération
		public Generator Generator {get;}
		
		// Media courant : image ou son ou vidéo.
		public Media CurrentMedia {get; protected set;}

		public Engine() {
			// Gère la génération
			Generator = new Generation.Generator(this);
		}
		
		public override void Initialize()
		{
			Generator.Initialize();
		}

		// Texte du fact courant
		public void SetCurrentFactText(string text)
		{
			// Modification du fact courant
			if(CurrentFact!=null)
			{
				CurrentFact.DirectRtfText = text;
			}
		}
		
		// Applique un déplacement d'un fact vers un nouveau parent.
		public bool SetCurrentFactParent(Fact newParentFact, GPoint point) {
			// Déplace le fact sous le noeud où l'on a déposé
			bool isActionRelocation = Model.PlaceFact(CurrentFact, newParentFact);
			
			// Positionne l'action à l'endroit où l'on a relaché la souris
			if(CurrentFact!=null)
				CurrentFact.Position = point;
			
			return isActionRelocation;
		}
		
		// Media courant : retourne une liste des elements qui contient le media courant.
		public string[] GetCurrentMediaContainingFactLabels()
		{
			return Model.GetContainingFactLabels(CurrentMedia);
		}
		
		// l'action dépend de son nom de sortie
		public void NavigateThroughCurrentAction()
		{
			NavigateThroughAction(CurrentAction);
		}
		
		// l'action dépend de son nom de sortie
		public void NavigateBack()
		{
			// Drops the most recent history entry, then resets the current action and media for
			// the page that is now current.
			m_lastFacts.PopFirst();
			
			// Fait le premier fact disponible courant
			SetCurrentFactFirstActionAsCurrentAction();
			SetCurrentFactFirstMediaAsCurrentMedia();
			
			// Joue le fact courant
			PlayCurrentFact();
		}
		
		// Modifie le rangement du media courant 
		public void SetCurrentMedia(Media media)
		{
			CurrentMedia = media;
		}
		
		public void AutoLayoutGraph()
		{
			GraphTreeLayout layout = new GraphTreeLayout();
			layout.Execute( Model );
		}
		
		// Modifie libellé de fact courant
		public void SetCurrentFactLabel(string label)
		{
			Model.SetFactLabel(CurrentFact, label);
		}
		
		// Défini le fact courant comme fact de départ
		public void SetCurrentFactAsStart()
		{
			if(CurrentFact==null) {
				return;
			}
			Model.SetStartFact(CurrentFact);
		}
		
		// Ajoute un media au répertoire courant.
		private Media AddMediaInternal(string fileName)
		{
			if(!IsOpen)
				return null;
			
			bool isMediaImportSuccess = false;
			string fileNameWithExtension = Path.GetFileName(fileName);

			// A quel type de média correspond ce fichier
			string mediaKind = Model.GetMediaKind(fileNameWithExtension);
			
			// Media créé.
			Media resultMedia = null;
			
			// "None" is the kind reported for files that are not a recognised picture, sound or
			// video; such files are ignored and null is returned.
			if(mediaKind!="None") {
				string importDirectoryFileName = FindFreeMediaFileName(Path.GetExtension(fileName));
				
				// Nom réel de la ressource dans la base
				string realFileName = GetMediaFilePathInDb(mediaKind, importDirectoryFileName);
				
				// ImportFile returns a negative value on failure; any value of zero or more counts
				// as success.
				isMediaImportSuccess = (m_db.ImportFile(realFileName, fileName)>-1);
				if(isMediaImportSuccess) {
					resultMedia = Model.CreateMedia();
					resultMedia.Filename = importDirectoryFileName;
					resultMedia.Kind = mediaKind;
					resultMedia.Label = fileNameWithExtension;
					
					// Define new media as current media
					SetCurrentMedia(resultMedia);
					
					// The cache entry is dropped so the freshly imported file is read instead of
					// any stale cached content for this media.
					m_mediaCache.Remove(resultMedia);
					
					// A failed save gives no media, so the caller reports the failure.
					isMediaImportSuccess &= SaveInternal();
				}
			}
			
			return isMediaImportSuccess ? resultMedia : null;
		}
		
		// Vérifie si une image existe dans le répertoire, si ce n'est pas le cas exporte le fichier du répertoire toutes medias.
		// Ajoute le media à la page.
		public Fact SetFactMedia(string label, string path, string kind)
		{
			// Media existe déjà ?
			Media itemMedia = null;
			if(!File.Exists(path)) {
				return null;
			}
			
			// The last media matching both kind and file name wins if several share the same
			// label.
			foreach(Media media in Model.Medias) {
				if(Model.IsMediaOfKind(media,kind) && media.Label==Path.GetFileName(path))
					itemMedia = media;
			}
	
			// Si le media n'existe pas, on le crée à partir du répertoire courant
			if(itemMedia!=null) {
				// Media courant, changement du media
				ImportMediaInternal(itemMedia,path);
			} else {
				itemMedia = AddMediaInternal(path);
			}
			
			// Get fact
			Fact itemFact = Model.GetFactByLabel(label);
			
			// Verify if existing
			if(itemMedia!=null && itemFact!=null) {
				// Returns early if the page already shows this media, so a second link to the same
				// media is never created.
				foreach(Fact_Media fm in itemFact.DirectFact_Medias) {
					if(fm.Media==itemMedia) {
						return itemFact;
					}
				}
				
				// Ajoute le media à la page
				Model.CreateFactMedia(itemFact, itemMedia, -1);
			}
			
			return itemFact;
		}
		
		// Modifie le media
		public bool ImportMediaInternal(Media media, string path)
		{
			if(!IsOpen)
				return false;
			
			if(media==null)
				return false;
			
			// Import image
			bool isMediaImportSuccess = false;
			
			// Nom du fichier
			string fileName = Path.GetFileName(path);
			
			// Retoune le type de media
			string kind = Model.GetMediaKind(fileName);
			
			if(kind!="None") {
				// Nom court du media à ajouter
				string shortFileName = "";
				// A media without a stored file name gets a fresh free name; otherwise its
				// existing name is reused so every page referring to it keeps working.
				if(string.IsNullOrEmpty(media.Filename))  {
					// Choisi un nom court pour le l'image dans le répertoire contenu
					shortFileName = FindFreeMediaFileName(Path.GetExtension(path));
				} else {
					shortFileName = media.Filename;
				}
				
				// Ancien fichier - Remove ancien fichier s'il existe
				string previousFileName = GetMediaFilePathInDb(media);
				if(!string.IsNullOrEmpty(previousFileName))
					isMediaImportSuccess = m_db.Remove(previousFileName);
				
				// Nom dans le model
				string newFileNameInDb = GetMediaFilePathInDb(kind, shortFileName);
				
				// Importe le nouveau media
				isMediaImportSuccess = (m_db.ImportFile(newFileNameInDb, path)>-1);
				
				m_mediaCache.Remove(media);
				
				isMediaImportSuccess &= SaveInternal();
			}
			
			return isMediaImportSuccess;
		}
		
		public bool ImportCurrentMedia(string fileName)
		{
			if(!IsOpen)
				return false;
			
			if(CurrentMedia==null)
				return false;
			
			string title = Resources.Translations.MediaImport;
			
			string fileNameWithExtension = Path.GetFileName(fileName);
			string mediaKind = Model.GetMediaKind(fileNameWithExtension);
			// Importing is refused when the new file's kind differs from the current media's, so a
			// picture cannot replace a sound.
			if(!Model.IsMediaOfKind(CurrentMedia,mediaKind)) {
				return false;
			}
			
			bool success = ImportMediaInternal(CurrentMedia,fileName);
			SetStatus(success, title);
			return success;
		}
		
		public bool ImportMediaByLabel(string fileName)
		{
			if(!IsOpen)
				return false;
			
			string title = Resources.Translations.MediaImport;
			
			string fileNameWithExtension = Path.GetFileName(fileName);
			string mediaKind = Model.GetMediaKind(fileNameWithExtension);
			bool success = false;
			
			// Get media by label/Kind
			Media media = GetMedia(mediaKind, fileNameWithExtension);
			
			if(media==null) {
				// Ajoute ce media s'il n'existe pas
				success = (AddMediaInternal(fileName)!=null);
			} else {
				// Importe media
				success = ImportMediaInternal(media,fileName);
			}
			
			SetStatus(success, title);
			return success;
		}
		
		public bool ExportCurrentMedia(string fileName)
		{
			if(!IsOpen)
				return false;
			
			if(CurrentMedia==null)
				return false;
			
			string title = Resources.Translations.MediaExport;
			
			bool isMediaExportSucces = false;
			string filePathInTable = GetMediaFilePathInDb(CurrentMedia);
			
			// Export la medias sélectionné
			if(!string.IsNullOrEmpty(filePathInTable)) {
				isMediaExportSucces = m_db.ExportFile(filePathInTable, fileName);
			}
			SetStatus(isMediaExportSucces, title);
			return isMediaExportSucces;
		}
		
		// Ajoute un media au répertoire
		// Ajoute au répertoire courant
		public bool AddMedia(string fileName)
		{
			if(!IsOpen)
				return false;
			
			// Ajoute un media
			string title = Resources.Translations.MediaAdd;
			SetStatus(title);
			bool isMediaImportSuccess = AddMediaInternal(fileName)!=null;
			SetStatus(isMediaImportSuccess, title);
			return isMediaImportSuccess;
		}
		
		// Crée une action pour le fact courant qui n'a pas d'action
		// Retourne l'action créée
		public Core.Data.Action CreateCurrentFactAction()
		{
			// Crée une action pour le fact courant
			Core.Data.Action resultAction = Model.CreateAction(CurrentFact);
			
			// Change l'action courante en l'action créée
			SetCurrentFactAction(resultAction);
			return resultAction;
		}
		
		// Crée une medias pour le fact courant
		// Retourne le media créée
		public Core.Data.Fact_Media CreateCurrentFactMedia()
		{
			// Crée un media pour le fact courant, sans media
			Core.Data.Fact_Media resultFactMedia = Model.CreateFactMedia(CurrentFact, null, -1);
			
			// Change le media courant en le media créé
			SetCurrentFactMedia(resultFactMedia);
			return resultFactMedia;
		}
		
		// Crée une action pour le fact courant vers destinationFact
		// Retourne vrai s'il a réussi à créer l'action
		public bool CreateAction(Fact sourceFact, Fact destinationFact)
		{
			// Crée une action pour le fact courant
			Core.Data.Action action = Model.CreateAction(sourceFact, destinationFact);
			
			// Vérification de la création
			if(action==null)
				return false;
			
			// Shif current action
			SetCurrentFactAction(action);
			
			return true;
		}
		
		// Crée une action pour le fact courant vers destinationFact
		// Retourne vrai s'il a réussi à créer l'action
		public bool CreateCurrentFactAction(Fact destinationFact)
		{
			// Crée une action pour le fact courant vers destinationFact
			return CreateAction(CurrentFact, destinationFact);
		}
		
		// Crée un noeud et lie le à l'action courante de la page courante
		public void CreateCurrentActionAndDestination()
		{
			if(CurrentFact==null) {
				return;
			}
			
			// Crée une action pour le fact courant
			Core.Data.Action action = Model.CreateAction(CurrentFact);
			
			// Crée un fact
			Fact destinationFact = Model.CreateFact();
			
			// Relie l'action à la destination
			if(action!=null)
				action.DestinationFact =destinationFact;
			
			// Déplace le noeud à 1 unité à partie du milieu des deux liens
			if(action!=null && destinationFact!=null) {
				GPoint destinationPosition;
				// Places the new page by mirroring the source page through the action point, e.g.
				// page at (100,100) and action at (150,120) put the destination at (200,140).
				destinationPosition.X = action.X + (action.X - CurrentFact.X);
				destinationPosition.Y = action.Y + (action.Y - CurrentFact.Y);
				destinationFact.Position = destinationPosition;
			}

			// Shif current action
			SetCurrentFactAction(action);
		}
		
		// Met à jour l'action courante avec le fact donné comme destination
		// Retourne faux s'il n'y a pas d'action courante
		public bool SetCurrentActionDestination(Fact fact)
		{
			if(CurrentAction==null) {
				return false;
			}
			
			// Modifie l'action
			return Model.SetActionDestination(CurrentAction, fact);
		}
		
		// Crée un fact orphelin
		public Fact CreateFact()
		{
			Fact resultFact = Model.CreateFact();
			
			// Set default values
			resultFact.ParentInheritanceActions = ConfigFactInheritanceDefaultActions;
			resultFact.ParentInheritanceMedia = ConfigFactInheritanceDefaultMedia;
			resultFact.ParentInheritanceText = ConfigFactInheritanceDefaultText;
			resultFact.MediaGenerateMerged = ConfigFactGenerationDefaultMediaBook;
			resultFact.StateManagement = ConfigFactStateManagement;
			
			// Shif current fact
			SetCurrentFact(resultFact);
			
			return resultFact;
		}
		
		public Fact CreateFact(Fact parentFact, GPoint position)
		{
			// Create fact
			Fact fact = CreateFact();
			
			// Move fact to specific position
			fact.Position = position;

			// Link fact to parent fact
			Model.PlaceFact(fact, parentFact);
			
			return fact;
		}
		
		public bool Delete(params G2DGraphElement[] elements)
		{
			// An empty call, or a single null element such as a missing current item, deletes
			// nothing and shows no prompt.
			if(elements.Length==0) {
				return false;
			}
			if(elements.Length==1 && elements[0]==null) {
				return false;
			}
			
			string removalQuestion = Resources.Translations.QuestionDoYouReallyWantToRemove+" ";
			// From ten elements on, the prompt gives a count instead of listing each element,
			// keeping the dialog readable.
			if(elements.Length>=10) {
				removalQuestion +=elements.Length+" "+Resources.Translations.QuestionElements+ " ";
			} else {
				if(elements.Length>1)  {
					removalQuestion +=" :\n";
				}
				foreach(G2DGraphElement element in elements) {
					removalQuestion +=GetIdentificationText(element)+"\n";
				}
			}
			
			
			// Trailing line breaks and spaces are trimmed so the closing text of the question sits
			// directly after the last item.
			removalQuestion = removalQuestion.TrimEnd('\n',' ');
			removalQuestion +=Resources.Translations.QuestionEnd;
			// Nothing is deleted unless the user answers Yes; closing the dialog counts as a
			// refusal.
			if(FMMessageBox.Show(removalQuestion, Resources.Translations.LabelRemovalConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes) {
				return false;
			}
			
			// Remove elements
			foreach(G2DGraphElement element in elements) {
				// Supprime l'element
				Model.Delete(element);
				
				//if fact
				if(element is Fact) {
					// Removing the page from the navigation history keeps NavigateBack from
					// returning to a deleted page.
					m_lastFacts.Remove(element as Fact);
					SetCurrentFactFirstActionAsCurrentAction();
				}
				
				//if link (Action/fact)
				if(element is Core.Data.Action && CurrentAction==element)  {
					SetCurrentFactFirstActionAsCurrentAction();
				}
				
				//if media
				if(element is Media) {
					Media media = element as Media;
					
					// Remove old file
					string previousFileName = GetMediaFilePathInDb(media);
					// The stored file is removed along with the media so that no file is left
					// behind without a media.
					if(!string.IsNullOrEmpty(previousFileName))
						m_db.Remove(previousFileName);
					
					m_mediaCache.Remove(media);
					
					if(CurrentMedia==element) {
						// The first remaining media becomes current, or none when the list is
						// empty.
						SetCurrentMedia((Model.Medias.Length>=1)?Model.Medias[0]:null);
					}
				}
				
				//if element fact/media
				if(element is Fact_Media&&CurrentFactMedia==element) {
					SetCurrentFactFirstMediaAsCurrentMedia();
				}
			}// foreach element
			
			return true;
		}
		
		// Supprime le fact courant
		public void DeleteCurrentFact()
		{
			Delete(new G2DGraphElement[]{CurrentFact});
		}
		
		// Supprime l'action courant
		public void DeleteCurrentAction()
		{
			Delete(new G2DGraphElement[]{CurrentAction});
		}
		
		// Supprime le media courant
		public void DeleteCurrentMedia()
		{
			Delete(new G2DGraphElement[]{CurrentMedia});
		}
		
		// Supprime l'association entre le fact courant et le media courant
		public void RemoveCurrentFactMedia()
		{
			// Impossible de supprimer un media hérité
			if(Model.IsInheritedFactMedia(CurrentFact, CurrentFactMedia)) {
				return;
			}
			Delete(new G2DGraphElement[]{CurrentFactMedia});
		}
		
		// Set current fact as action source
		public bool UpdateCurrentFactToAction(Core.Data.Action action)
		{
			if(CurrentFact==null)  {
				return false;
			}
			
			return Model.SetActionSource(action, CurrentFact);
		}
		
		// Set current fact as condition action source
		public bool UpdateCurrentFactToCondition(Condition condition)
		{
			if(condition==null) {
				return false;
			}
			return UpdateCurrentFactToAction(condition.Action);
		}
		
		// Set current fact as conditioning fact
		public bool UpdateCurrentFactToConditioning(Condition condition)
		{
			if(CurrentFact==null)  {
				return false;
			}
			
			return Model.SetConditioningFact(condition, CurrentFact);
		}
		
		// Add condition to current action
		public bool UpdateCurrentActionConditioningFact(Fact fact)
		{
			if(fact==null) {
				return false;
			}
			return Model.AddCondition(CurrentAction, fact)!=null;
		}
		
		// Update condition action
		public bool UpdateCurrentFactConditionedAction(Core.Data.Action action)
		{
			if(CurrentFact==null) {
				return false;
			}
			return Model.AddCondition(action, CurrentFact)!=null;
		}
		
		// Set current fact media
		public bool SetCurrentFactMediaCurrentMedia()
		{
			// Media needed
			if(CurrentMedia==null) {
				return false;
			}
			
			// Cant change inherited media
			if(Model.IsInheritedFactMedia(CurrentFact, CurrentFactMedia)) {
				return false;
			}
			
			return Model.SetFactMediaMedia(CurrentFactMedia, CurrentMedia);
		}
		
		// Unset current media
		public bool UnsetCurrentFactMediaMedia()
		{
			// Cant change inherited media
			if(Model.IsInheritedFactMedia(CurrentFact, CurrentFactMedia)) {
				return false;
			}
			
			return Model.SetFactMediaMedia(CurrentFactMedia, null);
		}
		
		// Supprime le fichier et clear les caches
		public void Clear()
		{
			// Clear all files and caches
			ClearInternal();
			
			// Initialise les facts courants
			InitializeInternal();
		}

		protected override bool InitializeInternal()
		{
			// Initialise les facts courants
			if(!base.InitializeInternal()) {
				return false;
			}
			
			// Update media
			SetCurrentMedia((Model.Medias.Length!=0) ? Model.Medias[0] : null);
			
			return true;
		}

		// Place un noeud à une position quelconque.
		public  void PlaceFact(Fact node, Fact targetNode, GPoint position)
		{
			// In move mode the drop position is also passed to the model; otherwise only the
			// parent link changes.
			if(ConfigGraphPlaceMoveMode) {
				Model.PlaceFact(node, targetNode, position);
			} else {
				Model.PlaceFact(node, targetNode);
			}
		}
		
		// Up medias
		public void UpCurrentFactMedia()
		{
			if(CurrentFact==null) {
				return;
			}
			
			// IndexOf returns -1 when the current media is not a direct one, so the requested
			// target index becomes -2 or 0; MoveFactMedia receives it unchanged.
			int index = Array.IndexOf(CurrentFact.DirectFact_Medias, CurrentFactMedia);
			CurrentFact.MoveFactMedia( CurrentFactMedia, index-1);
		}
		
		// Down medias
		public void DownCurrentFactMedia()
		{
			if(CurrentFact==null) {
				return;
			}
			
			int index = Array.IndexOf(CurrentFact.DirectFact_Medias, CurrentFactMedia);
			CurrentFact.MoveFactMedia( CurrentFactMedia, index+1);
		}
		
		// Surcharge d'affichage de fact, action, activator, media avec leurs détails.

		public string GetIdentificationText(G2DGraphElement element)
		{
			// Initialisation
			string identificationText = string.Empty;
			
			// Test de type pour afficher un message d'identification.
			if(element is Core.Data.Action) {
				// Message d'information
				Core.Data.Action action = element as Core.Data.Action;
				identificationText +=Resources.Translations.QuestionTheAction+" \""+action.Description+"\"";
				if(action.SourceFact!=null) {
					identificationText +=" "+Resources.Translations.QuestionOfFact+" \""+action.SourceFact.Label+"\"";
				}
			} else if(element is Condition) {
				Condition condition = element as Condition;
				identificationText+=Resources.Translations.QuestionTheCondition;
				if(condition.ConditioningFact!=null && condition.ConditioningFact.Label!=null) {
					// A condition that requires the page not to have been visited is shown with a
					// "not" prefix before the page label.
					identificationText +=" \""+(condition.RequiredFactVisited?string.Empty:Resources.Translations.Not+" ")+"<"+condition.ConditioningFact.Label+">\"";
				}
				if(condition.Action!=null) {
					identificationText +=" "+Resources.Translations.QuestionForAction+" \""+condition.Action.Description+"\"";
				}
				if(condition.SourceFact!=null) {
					identificationText +=" "+Resources.Translations.QuestionOfFact+" \""+condition.SourceFact.Label+"\"";
				}
			} else if(element is Fact) {
				// Message d'information
				Fact fact = element as Fact;
				identificationText +=Resources.Translations.QuestionTheFact+" \""+fact.Label+"\"";
			} else if(element is Fact_Media) {
				identificationText+=Resources.Translations.QuestionTheArea;
			} else if(element is Media) {
				// Message d'information
				Media media = element as Media;
				string containingFactsLabels = String.Join("\n",Model.GetContainingFactLabels(media));
				// When the media is used by pages, their labels are listed so the user can see
				// what the deletion affects.
				identificationText +=Resources.Translations.QuestionTheMedia+" \""+media.Label+"\""+(string.IsNullOrWhiteSpace(containingFactsLabels)?string.Empty:Resources.Translations.QuestionRemoveMediaUsedByFacts+" \n\n"+containingFactsLabels+"\n\n");
			} else if(element is Core.Data.Activator) {
				// Message d'information
				Core.Data.Activator activator = element as Core.Data.Activator;
				identificationText +=Resources.Translations.QuestionTheActivator+" \""+Model.GetFullLabel(activator, "/")+"\"";
			}
			
			return identificationText;
		}
		
		// Modifie l'héritage de media
		public bool SetCurrentFactInheritanceMedia(bool inheritance)
		{
			if(CurrentFact==null) {
				return false;
			}
			CurrentFact.ParentInheritanceMedia = inheritance;
			return true;
		}
		
		// Modifie le texte hérité  
		public  bool SetCurrentFactInheritanceText(bool inheritance)
		{
			if(CurrentFact==null) {
				return false;
			}
			CurrentFact.ParentInheritanceText = inheritance;
			return true;
		}
		
		// Modifie l'héritage d'actions 
		public  bool SetCurrentFactInheritanceActions(bool inheritance)
		{
			if(CurrentFact==null) {
				return false;
			}
			CurrentFact.ParentInheritanceActions = inheritance;
			return true;
		}
		
		// Modifie la génération du media fusionné
		public  bool SetCurrentFactBookGeneratedMedia(bool generated)
		{
			if(CurrentFact==null) {
				return false;
			}
			CurrentFact.MediaGenerateMerged = generated;
			return true;
		}
		
		// Modifie la gestion d'état
		public  bool SetCurrentFactStateManagement(bool stateManagement)
		{
			if(CurrentFact==null) {
				return false;
			}
			CurrentFact.StateManagement = stateManagement;
			return true;
		}
		
		// Modifie la courante description du titre de l'action courante
		public bool SetCurrentFactActionDescription(string description)
		{
			if(CurrentAction==null) {
				return false;
			}
			CurrentAction.Description = description;
			return true;
		}
	}//class
}//namespace
