/*
 * Holds two fixed pools of given names as enum members, one for female and one for male
 * characters. A name can be carried as an enum value and turned into text with ToString or
 * Enum.GetName. The class picks no name itself, and each member's spelling is exactly the text
 * that comes out.
 */
namespace ThePerfectMatch.CharacterParts {
    internal static class NameList {
        /// <summary>
        /// Members take implicit values counting up from zero in the order listed, so an integer
        /// from zero to the member count minus one maps onto one name. Inserting or reordering
        /// members shifts the value of every later name, which changes any stored or cast number.
        /// </summary>
        public enum Female {
            Mimi, Elaine, Mildred, Havilah, Judy, Kaitlin, Mandy, Vella, Kathy, Rita, Karen, Danette, Damaris,
            Ashley, Jessica, Diana, Carmen, Debbie, Gina, Jennifer, Becky, Stella, Ginger, Maria, Anna, Barbera,
            Ingrid, Nancy, Rhoda, Darlene, Sue, Krystal, Sophia, Charleen, Martha, Ramona, Cecilia, Eileen, Tiffany,
            Ruth, Stephanie, Shirley, Rose, Dolores, Alexis, Heidi, Colleen, Chelsea, Kelly, Debra, Emily, Serena,
            Ariel, Kristy, Tina, Scarlett, Beverly, Lori, Monica, Jasmine, Rachel, Alicia, Tanya, Darcy, Brenda, Lydia,
            Andrea, Julia, Mallory, Piper, Renee, Beth, Isabel, Amanda, Dawn, Robin, Silvia, Lindsey, Naomi, Marcia,
            Sarah, Madison, Kaylee, Lucy, Melissa, Daisy, Anabel, Jenny, Michelle, Connie, Joan, Kate, Joyce, Shelby,
            Lisa, Priscilla, Amber, Josephine, Wanda, Heather, Danielle, Cybil, Mary, Nona, Myra, Agatha, Leslie,
            Cloey, Kim, Claudia, Pam, Anita, Natalie, Sydney, Rosiland, April, Patty, Sharon, Amy, Velma, Madeline,
            Paige, Nina, Olivia, Holly, Vanessa, Oriana, Doris, Melonie, Penny, Donna, Liz, Polly, Ellen, Sandy, Sally,
            Mercedes, Jade, Brandi, Constance, Tess, Candace, Eve, Veronica, Betty, Erin, Misty, Blaire, Wendy,
            Morgan, Nadia, Kristin, Nicole, Jane, Whitney, Ariana, Kitty, Summer, Virginia, Florence, Ethel
        }

        /// <summary>
        /// Numbering restarts at zero here, so the same integer means a different name in each
        /// enum. Every member name must be unique within the enum, so near-identical spellings such
        /// as Gordon and Gordan are two separate values.
        /// </summary>
        public enum Male {
            Ty, Todd, Chad, Nick, Schuyler, Steve, Paul, Roy, Kevin, Eric, Barney, Ralph, Courtney, Judd, Seth, Beau,
            Stephen, James, Austin, Caleb, Jordan, Darrie, Jay, Dan, Jake, Aaron, Jarod, Tom, Greg, Tim, Casey,
            Gerald, Rod, Matt, Garry, Donald, Tony, Robert, Ken, Jack, Justin, Gene, Adam, Shawn, Peter, Mike, Ben,
            Jeromy, Andy, Chris, Ted, Earl, Lance, Myles, Randy, Ray, Rick, Rusty, Sylvester, Chester, Lionel, Dennis,
            John, Alex, Bob, Sheldon, Bill, Brett, Tyler, Simon, Joe, Scott, Lee, Langston, Ed, Ryan, Dave, Shane,
            Dexter, Julian, Charles, Isaac, Lowell, Jason, Rufus, Wesley, Spencer, Kurt, Will, Roger, Victor, Gordon,
            Avery, Russell, Cody, Archer, Elton, Basil, Henry, Philip, Frank, Donovan, Clark, Earnest, Roland, Lucius,
            George, Shannon, Lloyd, Doug, Gilbert, Travis, Marvin, Axel, Cliff, Glen, Sam, Dimitri, Baxter, Mark,
            Fletcher, Ace, Dylan, Evan, Bruce, Kyle, Connor, Drew, Luther, Parker, Wyatt, Claude, Vance, Alvin, Owen,
            Landon, Adrian, Melvin, Alan, Zack, Jeff, Gordan, Milton, Logan, Damian, Arnold, Luke, Dale, Peyton, Fred,
            Wayne, Blake, Theodore, Duncan, Stuart, Brad, Maurice, Lewis, Amos, Harry, Alastair, Presley, Arther,
            Barry, Max, Stan, Xavier, Boris, Virgil, Gabriel, Brian, Tad, Biff, Bud, Buster, Pepe, Rex, Von, Brock,
            Vladimir, Booker
        }
    }
}
