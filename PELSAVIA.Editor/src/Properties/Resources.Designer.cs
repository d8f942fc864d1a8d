#pragma warning disable 1591

namespace PELSAVIA.Editor.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder.
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PELSAVIA.Editor.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée.
        /// </summary>
        internal static string CommunityUrl {
            get {
                return ResourceManager.GetString("CommunityUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Barre
        ///Epsilon Generator
        ///Générer pour l&apos;étape parente
        ///Générer avec la multimédiaBarre
        ///Conserver la valeur sur valeur non valide
        ///Copier les états internes
        ///Supprimer les états internes.
        /// </summary>
        internal static string ConfigFactDefaultStateManagement {
            get {
                return ResourceManager.GetString("ConfigFactDefaultStateManagement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Parent
        ///Parent principal et tous les enfants récursifs.
        /// </summary>
        internal static string ConfigFactGenerationDefaultMediaBook {
            get {
                return ResourceManager.GetString("ConfigFactGenerationDefaultMediaBook", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Barre
        ///Remplacer les actions de l&apos;étape parente
        ///Remplacer les actions du premier parent.
        /// </summary>
        internal static string ConfigFactInheritanceDefaultActions {
            get {
                return ResourceManager.GetString("ConfigFactInheritanceDefaultActions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Barre
        ///Remplacer les multimédias de l&apos;étape parente
        ///Remplacer les multimédias du premier parent.
        /// </summary>
        internal static string ConfigFactInheritanceDefaultMedia {
            get {
                return ResourceManager.GetString("ConfigFactInheritanceDefaultMedia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Barre
        ///Remplacer le texte de l&apos;étape parente
        ///Remplacer le texte du premier parent.
        /// </summary>
        internal static string ConfigFactInheritanceDefaultText {
            get {
                return ResourceManager.GetString("ConfigFactInheritanceDefaultText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Barre
        ///Ne pas grossir les étapes sur survol
        ///Grossir les étapes sur survol.
        /// </summary>
        internal static string ConfigGraphErgonomyDesktopMode {
            get {
                return ResourceManager.GetString("ConfigGraphErgonomyDesktopMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Barre
        ///Ne pas forcer les sauts de ligne
        ///Sauter les lignes sur les retours chariot et espaces
        ///Sauter les lignes sur les retours chariot &quot;///&quot;.
        /// </summary>
        internal static string ConfigGraphLabelTextLineBreak {
            get {
                return ResourceManager.GetString("ConfigGraphLabelTextLineBreak", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Barre
        ///Ne pas déplacer les étapes avec les enfants
        ///Déplacer les enfants récursifs avec les étapes.
        /// </summary>
        internal static string ConfigGraphPlaceMoveMode {
            get {
                return ResourceManager.GetString("ConfigGraphPlaceMoveMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Barre
        ///Afficher les info-bulles de taille limitée
        ///Afficher les info-bulles de taille limitée
        ///Afficher les info-bulles sans limite
        ///Afficher l&apos;image des multimédias en info-bulles.
        /// </summary>
        internal static string ConfigGraphTooltipMaxWidth {
            get {
                return ResourceManager.GetString("ConfigGraphTooltipMaxWidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fonctionnel.
        /// </summary>
        internal static string ConfigGraphView {
            get {
                return ResourceManager.GetString("ConfigGraphView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Barre deux propriétés
        ///Mode d&apos;édition classique
        ///Mode d&apos;édition avancé.
        /// </summary>
        internal static string ConfigLayoutAdvancedEditionModeActivated {
            get {
                return ResourceManager.GetString("ConfigLayoutAdvancedEditionModeActivated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Hauteur du panneau des actions.
        /// </summary>
        internal static string ConfigLayoutEditPanelFactActionPanelHeight {
            get {
                return ResourceManager.GetString("ConfigLayoutEditPanelFactActionPanelHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Hauteur du panneau de description.
        /// </summary>
        internal static string ConfigLayoutEditPanelFactDescriptionPanelHeight {
            get {
                return ResourceManager.GetString("ConfigLayoutEditPanelFactDescriptionPanelHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Hauteur du panneau des images.
        /// </summary>
        internal static string ConfigLayoutEditPanelFactImagePanelHeight {
            get {
                return ResourceManager.GetString("ConfigLayoutEditPanelFactImagePanelHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Largeur du panneau multimédia.
        /// </summary>
        internal static string ConfigLayoutEditPanelFactMediaPanelWidth {
            get {
                return ResourceManager.GetString("ConfigLayoutEditPanelFactMediaPanelWidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Largeur du panneau de la médiathèque.
        /// </summary>
        internal static string ConfigLayoutEditPanelMediaBankPanelWidth {
            get {
                return ResourceManager.GetString("ConfigLayoutEditPanelMediaBankPanelWidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Largeur du panneau d&apos;édition.
        /// </summary>
        internal static string ConfigLayoutEditPanelWidth {
            get {
                return ResourceManager.GetString("ConfigLayoutEditPanelWidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Largeur du panneau de liste des étapes.
        /// </summary>
        internal static string ConfigLayoutFactsListPanelWidth {
            get {
                return ResourceManager.GetString("ConfigLayoutFactsListPanelWidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Hauteur du panneau de liste des propriétés.
        /// </summary>
        internal static string ConfigLayoutPropertiesListPanelHeight {
            get {
                return ResourceManager.GetString("ConfigLayoutPropertiesListPanelHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Barre
        ///3 images côte à côte
        ///Participation, image, texte
        ///Image sur texte
        ///Texte sur image
        ///Sans texte.
        /// </summary>
        internal static string ConfigMergedImageGenerationFormat {
            get {
                return ResourceManager.GetString("ConfigMergedImageGenerationFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée.
        /// </summary>
        internal static string DonationUrl {
            get {
                return ResourceManager.GetString("DonationUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_about {
            get {
                object obj = ResourceManager.GetObject("f_about", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_add {
            get {
                object obj = ResourceManager.GetObject("f_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_arrow_spread2 {
            get {
                object obj = ResourceManager.GetObject("f_arrow_spread2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_book {
            get {
                object obj = ResourceManager.GetObject("f_book", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_cancel {
            get {
                object obj = ResourceManager.GetObject("f_cancel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_check {
            get {
                object obj = ResourceManager.GetObject("f_check", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_checkbox {
            get {
                object obj = ResourceManager.GetObject("f_checkbox", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_clear {
            get {
                object obj = ResourceManager.GetObject("f_clear", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_close {
            get {
                object obj = ResourceManager.GetObject("f_close", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_comment {
            get {
                object obj = ResourceManager.GetObject("f_comment", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_confidentiality {
            get {
                object obj = ResourceManager.GetObject("f_confidentiality", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_create_action {
            get {
                object obj = ResourceManager.GetObject("f_create_action", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_create_action_destination_fact {
            get {
                object obj = ResourceManager.GetObject("f_create_action_destination_fact", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_create_activator {
            get {
                object obj = ResourceManager.GetObject("f_create_activator", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_create_activator1 {
            get {
                object obj = ResourceManager.GetObject("f_create_activator1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_create_condition {
            get {
                object obj = ResourceManager.GetObject("f_create_condition", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_create_fact {
            get {
                object obj = ResourceManager.GetObject("f_create_fact", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_delete {
            get {
                object obj = ResourceManager.GetObject("f_delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_delete_selected {
            get {
                object obj = ResourceManager.GetObject("f_delete_selected", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_document_copy {
            get {
                object obj = ResourceManager.GetObject("f_document_copy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_document_empty {
            get {
                object obj = ResourceManager.GetObject("f_document_empty", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_donate {
            get {
                object obj = ResourceManager.GetObject("f_donate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_down {
            get {
                object obj = ResourceManager.GetObject("f_down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_earth {
            get {
                object obj = ResourceManager.GetObject("f_earth", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_earth_wired {
            get {
                object obj = ResourceManager.GetObject("f_earth_wired", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_edit {
            get {
                object obj = ResourceManager.GetObject("f_edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_edit_internally {
            get {
                object obj = ResourceManager.GetObject("f_edit_internally", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_exchange {
            get {
                object obj = ResourceManager.GetObject("f_exchange", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_exit {
            get {
                object obj = ResourceManager.GetObject("f_exit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_export {
            get {
                object obj = ResourceManager.GetObject("f_export", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_floppy_disk {
            get {
                object obj = ResourceManager.GetObject("f_floppy_disk", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_floppy_disks {
            get {
                object obj = ResourceManager.GetObject("f_floppy_disks", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_folder_closed {
            get {
                object obj = ResourceManager.GetObject("f_folder_closed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_folder_look {
            get {
                object obj = ResourceManager.GetObject("f_folder_look", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_genealogy {
            get {
                object obj = ResourceManager.GetObject("f_genealogy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_generate {
            get {
                object obj = ResourceManager.GetObject("f_generate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_generate_html_launch {
            get {
                object obj = ResourceManager.GetObject("f_generate_html_launch", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_go {
            get {
                object obj = ResourceManager.GetObject("f_go", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_graph {
            get {
                object obj = ResourceManager.GetObject("f_graph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_image {
            get {
                object obj = ResourceManager.GetObject("f_image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_image_add {
            get {
                object obj = ResourceManager.GetObject("f_image_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_image_height {
            get {
                object obj = ResourceManager.GetObject("f_image_height", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_image_remove {
            get {
                object obj = ResourceManager.GetObject("f_image_remove", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_image_width {
            get {
                object obj = ResourceManager.GetObject("f_image_width", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_import {
            get {
                object obj = ResourceManager.GetObject("f_import", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_inherit_actions {
            get {
                object obj = ResourceManager.GetObject("f_inherit_actions", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_inherit_medias {
            get {
                object obj = ResourceManager.GetObject("f_inherit_medias", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_inherit_texts {
            get {
                object obj = ResourceManager.GetObject("f_inherit_texts", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_left {
            get {
                object obj = ResourceManager.GetObject("f_left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_left_arrow_gray {
            get {
                object obj = ResourceManager.GetObject("f_left_arrow_gray", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_locate {
            get {
                object obj = ResourceManager.GetObject("f_locate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_locate_start {
            get {
                object obj = ResourceManager.GetObject("f_locate_start", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_lock {
            get {
                object obj = ResourceManager.GetObject("f_lock", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_manage_internal_states {
            get {
                object obj = ResourceManager.GetObject("f_manage_internal_states", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_media_beginning {
            get {
                object obj = ResourceManager.GetObject("f_media_beginning", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_media_pause {
            get {
                object obj = ResourceManager.GetObject("f_media_pause", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_media_play {
            get {
                object obj = ResourceManager.GetObject("f_media_play", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_nav_left {
            get {
                object obj = ResourceManager.GetObject("f_nav_left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_open {
            get {
                object obj = ResourceManager.GetObject("f_open", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_parameters {
            get {
                object obj = ResourceManager.GetObject("f_parameters", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_paste {
            get {
                object obj = ResourceManager.GetObject("f_paste", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_pen {
            get {
                object obj = ResourceManager.GetObject("f_pen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_place {
            get {
                object obj = ResourceManager.GetObject("f_place", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_play {
            get {
                object obj = ResourceManager.GetObject("f_play", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_pointer {
            get {
                object obj = ResourceManager.GetObject("f_pointer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_printer {
            get {
                object obj = ResourceManager.GetObject("f_printer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_prohibited {
            get {
                object obj = ResourceManager.GetObject("f_prohibited", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_reset_file {
            get {
                object obj = ResourceManager.GetObject("f_reset_file", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_right {
            get {
                object obj = ResourceManager.GetObject("f_right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_right_arrow_gray {
            get {
                object obj = ResourceManager.GetObject("f_right_arrow_gray", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_save {
            get {
                object obj = ResourceManager.GetObject("f_save", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_save_as {
            get {
                object obj = ResourceManager.GetObject("f_save_as", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_scan {
            get {
                object obj = ResourceManager.GetObject("f_scan", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_scroll {
            get {
                object obj = ResourceManager.GetObject("f_scroll", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_settings {
            get {
                object obj = ResourceManager.GetObject("f_settings", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_show {
            get {
                object obj = ResourceManager.GetObject("f_show", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_sound {
            get {
                object obj = ResourceManager.GetObject("f_sound", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_sound_64 {
            get {
                object obj = ResourceManager.GetObject("f_sound_64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_start {
            get {
                object obj = ResourceManager.GetObject("f_start", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_statistics {
            get {
                object obj = ResourceManager.GetObject("f_statistics", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_toggle_shall_be_visited {
            get {
                object obj = ResourceManager.GetObject("f_toggle_shall_be_visited", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_toggle_visited {
            get {
                object obj = ResourceManager.GetObject("f_toggle_visited", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_uncheckbox {
            get {
                object obj = ResourceManager.GetObject("f_uncheckbox", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_up {
            get {
                object obj = ResourceManager.GetObject("f_up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_window_split_hor {
            get {
                object obj = ResourceManager.GetObject("f_window_split_hor", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_wrench {
            get {
                object obj = ResourceManager.GetObject("f_wrench", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap f_zoom_normal {
            get {
                object obj = ResourceManager.GetObject("f_zoom_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée.
        /// </summary>
        internal static string FollowUrl {
            get {
                return ResourceManager.GetString("FollowUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Login.
        /// </summary>
        internal static string HTMLPublishLogin {
            get {
                return ResourceManager.GetString("HTMLPublishLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Password.
        /// </summary>
        internal static string HTMLPublishPassword {
            get {
                return ResourceManager.GetString("HTMLPublishPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à http://.
        /// </summary>
        internal static string HTMLPublishURI {
            get {
                return ResourceManager.GetString("HTMLPublishURI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap icon {
            get {
                object obj = ResourceManager.GetObject("icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à C:/EpsilonGenerator/.
        /// </summary>
        internal static string LocalGenerationDirectory {
            get {
                return ResourceManager.GetString("LocalGenerationDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap logo {
            get {
                object obj = ResourceManager.GetObject("logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée.
        /// </summary>
        internal static string OnlineConsultationURL {
            get {
                return ResourceManager.GetString("OnlineConsultationURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée.
        /// </summary>
        internal static string ProjectUrl {
            get {
                return ResourceManager.GetString("ProjectUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée.
        /// </summary>
        internal static string WebSiteUrl {
            get {
                return ResourceManager.GetString("WebSiteUrl", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
