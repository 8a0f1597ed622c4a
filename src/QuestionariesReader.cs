using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using Newtonsoft.Json;

public class QuestionariesReader
{
	// Read a given string and transform it into a dictionary of queationaries
	public static void ParseQuestionaries(string filecontent, Dictionary<string, Questionary> dictionary)
	{
		JsonTextReader reader = new JsonTextReader(new StringReader(filecontent));
		
		// List of parsed questionaries
		List<Questionary> questionaries = new List<Questionary>();
		
		while(reader.Read())
		{
			// Start class of questionary
			if(reader.Depth == 1)
			{
				// Parse a single questionary
				questionaries.Add(ParseQuestionary(reader));
			}
		}
		
		// For each questionary that has been loaded: create required amount of copies
		foreach(Questionary q in questionaries)
		{
			// If only a single instance: simply add it
			if(q.NrOfInstances == 1)
			{
				dictionary.Add(q.Id, q);
			}
			else
			{
				// Else: create copies and give a number by the order that they appear in the file
				for(uint count = 1; count <= q.NrOfInstances; count ++)
				{
					Questionary copy = q.Copy();
					copy.Id += count.ToString();
					dictionary.Add(copy.Id, copy);
				}
			}
		}
	}
	
	// Contruct a questionary from reading a file
	private static Questionary ParseQuestionary(JsonTextReader reader)
	{
		// We read a questionary when the reader is at 1 depth
		Questionary q = new Questionary();
		
		// Loop through the questionary and parse data
		while(reader.Read())
		{
			{
				// Type of entry is a string, also need value of that entry
				if(reader.TokenType == JsonToken.PropertyName)
				{
					if(reader.Value.Equals("Heading"))
					{
						reader.Read();
						q.Heading = reader.Value as string;
					}
					
					if(reader.Value.Equals("Id"))
					{
						reader.Read();
						q.Id = reader.Value as string;
					}
					
					if(reader.Value.Equals("Instances"))
					{
						reader.Read();
						q.NrOfInstances = Convert.ToUInt32(reader.Value);
					}
					
					// Start reading Questions-Array
					if(reader.Value.Equals("Questions"))
					{
						ParseQuestions(q, reader);
					}
				}
				else
				{
					if(reader.TokenType == JsonToken.EndObject)
					{				
						// Stop the function if: we had a stating { bracket at depth of 1 and closed the bracket with } at infact that same depth
						return q;
					}
				}
			}
		}
		
		return q;
	}
		
	// Read questions
	private static void ParseQuestions(Questionary questionary, JsonTextReader reader)
	{
		while(reader.Read())
		{
			// Start of an actual question: Actual question starts one further { that is nested in the questions []-Array {
			if(reader.TokenType == JsonToken.StartObject)
			{
				ParseQuestion(questionary, reader);
			}
			
			// End of the Questions-Array: every question has been read
			if(reader.TokenType == JsonToken.EndArray)
			{
				return;
			}
		}
	}
	
	// Read a single question
	private static void ParseQuestion(Questionary questionary, JsonTextReader reader)
	{
		// Data of the question
		while(reader.Read())
		{
			// Property name: Verify kind of question
			if(reader.TokenType == JsonToken.PropertyName && reader.Value.Equals("Type"))
			{
				reader.Read();
				
				// Read an ordinal scale type question
				if(reader.Value.Equals("Ordinal"))
				{
					ParseOrdinalQuestion(questionary, reader);
				}
					
				// Read a selection question
				if(reader.Value.Equals("Selection"))
				{
					ParseSelectionQuestion(questionary, reader, false);
				}
						
				// Read a single selection question
				if(reader.Value.Equals("SingleSelection"))
				{
					ParseSelectionQuestion(questionary, reader, true);
				}
						
				// Read a text question
				if(reader.Value.Equals("Text"))
				{
					ParseTextQuestion(questionary, reader);
				}
			}
			
			// End of this question
			if(reader.TokenType == JsonToken.EndObject)
			{
				return;
			}
		}
	}
	
	private static void ParseOrdinalQuestion(Questionary questionary, JsonTextReader reader)
	{
		OrdinalQuestion question = new OrdinalQuestion();
		
		// Read the actual question
		while(reader.Read())
		{
			if(reader.TokenType == JsonToken.PropertyName)
			{
				if(reader.Value.Equals("Required"))
				{
					reader.Read();
					question.Required = (bool) reader.Value ;
				}		
				else
				{
					if(reader.Value.Equals("Name"))
					{
						reader.Read();
						question.Name = reader.Value as string;
					}
					else
					{
						if(reader.Value.Equals("Range"))
						{
							reader.Read();
							reader.Read();
							int min = Convert.ToInt32(reader.Value);
							reader.Read();
							int max = Convert.ToInt32(reader.Value);
							question.Scale.Range = new Tuple<int, int>(min, max);
						}
						else
						{
							if(reader.Value.Equals("Labels"))
							{
								reader.Read();
								reader.Read();
								string first = reader.Value as string;
								reader.Read();
								string second = reader.Value as string;
								question.Scale.Labels = new Tuple<string, string>(first, second);
							}
							else
							{
								if(reader.Value.Equals("Text"))
								{
									reader.Read();
									question.Text = reader.Value as string;
									questionary.Questions.Add(question);
									return;
								}
							}
						}
					}
				}				
			}
		}
	}
		
	private static void ParseSelectionQuestion(Questionary questionary, JsonTextReader reader, bool singleSelection)
	{
		SelectionQuestion question = new SelectionQuestion();
		question.SingleSelection = singleSelection;
		
		// Read the actual question
		while(reader.Read())
		{
			if(reader.TokenType == JsonToken.PropertyName)
			{
				if(reader.Value.Equals("Required"))
				{
					reader.Read();
					question.Required = (bool) reader.Value ;
				}		
				else
				{
					if(reader.Value.Equals("Name"))
					{
						reader.Read();
						question.Name = reader.Value as string;
					}
					else
					{
						if(reader.Value.Equals("Answers"))
						{
							reader.Read();
							reader.Read();
							
							// Read answers of the array
							while(reader.TokenType != JsonToken.EndArray)
							{
								if(reader.TokenType == JsonToken.String)
								{
									question.Answers.Add(reader.Value as string);
								
								}
								
								reader.Read();
							}
						}
						else
						{
							if(reader.Value.Equals("Text"))
							{
								reader.Read();
								question.Text = reader.Value as string;
								questionary.Questions.Add(question);
								return;
							}
						}
					}
				}				
			}
		}
	}
		
	private static void ParseTextQuestion(Questionary questionary, JsonTextReader reader)
	{
		TextQuestion question = new TextQuestion();
		
		// Read the actual question
		while(reader.Read())
		{
			if(reader.TokenType == JsonToken.PropertyName)
			{
				if(reader.Value.Equals("Required"))
				{
					reader.Read();
					question.Required = (bool) reader.Value ;
				}		
				else
				{
					if(reader.Value.Equals("Name"))
					{
						reader.Read();
						question.Name = reader.Value as string;
					}
					else
					{
						// Transition to text
						if(reader.Value.Equals("Text"))
						{
							reader.Read();
							question.Text = reader.Value as string;
							questionary.Questions.Add(question);
							return;
						}
						else
						{
							// Input constraint
							if(reader.Value.Equals("Constraint"))
							{
								reader.Read();
								string constraint = reader.Value as string;
							
								if(constraint.Equals("numbers"))
								{
									question.constraint = TextConstraint.Numbers;
								}							
							}
						}
					}
				}				
			}
		}
	}
}
