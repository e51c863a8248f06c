CREATE TABLE PollQuestions (PollQuestionID INT NOT NULL PRIMARY KEY, PollText NVARCHAR(200) NOT NULL)
GO
CREATE TABLE PollChoices (PollQuestionID INT NOT NULL REFERENCES PollQuestions (PollQuestionID), PollChoiceID INT NOT NULL,
    ChoiceText NVARCHAR(100) NOT NULL, Total INT NOT NULL DEFAULT 0, PRIMARY KEY (PollQuestionID, PollChoiceID))
GO
INSERT INTO PollQuestions (PollQuestionID, PollText) VALUES (1, 'Which language do you write your web pages in?')
GO
INSERT INTO PollChoices (PollQuestionID, PollChoiceID, ChoiceText, Total) VALUES (1, 1, 'C#', 0), (1, 2, 'VB.NET', 0), (1, 3, 'JavaScript', 0)
GO
CREATE PROCEDURE usp_GetLastestPoll AS
SELECT q.PollQuestionID, q.PollText, c.PollChoiceID, c.ChoiceText, c.Total
FROM PollQuestions q JOIN PollChoices c ON c.PollQuestionID = q.PollQuestionID
WHERE q.PollQuestionID = (SELECT MAX(PollQuestionID) FROM PollQuestions)
ORDER BY c.PollChoiceID
GO
