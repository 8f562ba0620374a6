/*
 * Event data that carries a question string and an answer string. Both properties are plain
 * read/write fields with no checks, so a handler can read Question and set Answer.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.Utilities {
   /// <summary>
   /// Represents the event arguments...
   /// </summary>
   public class AskQuestionEventArgs : EventArgs {
      #region Member variables
      private string m_question;
      private string m_answer;
      #endregion

      #region Public methods
      public string Question {
         get {
            return this.m_question;
         }
         set {
            this.m_question = value;
         }
      }

      public string Answer {
         get {
            return this.m_answer;
         }
         set {
            this.m_answer = value;
         }
      }
      #endregion
   }//Class
}
